namespace FenleZa.FileSystem
{
    /// <summary>
    /// One directory entry as a device or PC directory listing returns it.
    /// </summary>
    public class Entry
    {
        public Entry(string name, EntryType type, Permission permission)
        {
            Name = name;
            Type = type;
            Permission = permission;
        }

        public string Name { get; private set; }
        public EntryType Type { get; private set; }
        public Permission Permission { get; private set; }

        /// <summary>
        /// True for a directory that holds nothing.
        /// </summary>
        public bool Empty { get; set; }
    }
}
