using System.Collections.Generic;

namespace ReaderPlus.SendStructure
{
    /// <summary>
    /// The client structure to send: the client's data and its objects as a tree of elements.
    /// </summary>
    public class Klient
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Adress { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public List<StructureElement> elementy { get; set; } = new List<StructureElement>();
    }

    /// <summary>
    /// An object (Level 0) or sub-object (Level 1 and deeper) of a client; Key names it to the
    /// form that holds its measurement points.
    /// </summary>
    public class StructureElement
    {
        public int Level { get; set; }
        public string Text { get; set; }
        public object Key { get; set; }
        public List<StructureElement> children { get; set; } = new List<StructureElement>();
    }
}
