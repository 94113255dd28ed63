/*
 * Gives static access to resources embedded in the running assembly: images, XML documents, text
 * and binary readers, and resource names under a prefix. It also exposes images and a style sheet
 * that are passed straight through from ReaderPlusHelper.Helper. The assembly is captured once in
 * the static constructor and used by every loader. A missing resource makes LoadImage and loadXML
 * return null, and makes the reader methods return null because creating a reader over a null
 * stream throws and is caught.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Xml;

namespace ReaderPlus
{
    /// <summary>
    /// Obsługa wbudowanych zasobów
    /// </summary>
    class Zasoby
    {
        /// <summary>
        /// Set once before first use and shared by all loaders.
        /// </summary>
        private static Assembly currasm;

        static Zasoby()
        {
            currasm = Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Ładowanie zasobu graficznego pliku
        /// </summary>
        /// <param name="nazwa">nazwa zasobu</param>
        /// <returns>zasób graficzny</returns>
        public static Image LoadImage(string nazwa)
        {
            Image zasob = null;
            Stream stream = null;

            // Only this loader adds the namespace prefix: "icons.ok.png" becomes
            // "ReaderPlus.icons.ok.png". The other loaders need the full resource name.
            if (!nazwa.StartsWith("ReaderPlus."))
            {
                nazwa = "ReaderPlus." + nazwa;
            }

            stream = currasm.GetManifestResourceStream(nazwa);
            if (stream != null)
            {
                // Image.FromStream needs its stream while the image lives, so a copy that needs
                // none is returned and the stream is closed.
                using (Image image = Image.FromStream(stream, true, true))
                    zasob = new Bitmap(image);
                stream.Close();
                stream.Dispose();
            }
            return zasob;
        }

        /// <summary>
        /// Ładowanie pliku XML zdefiniowanego jako zasób w projekcie
        /// </summary>
        /// <param name="xmlName">nazwa zasobu</param>
        /// <returns>załadowany plik XML</returns>
        public static XmlDocument loadXML(string xmlName)
        {
            try
            {
                XmlDocument zasob = null;
                Stream stream = null;

                // Any failure, including malformed XML, gives null, the same as a missing
                // resource.
                stream = currasm.GetManifestResourceStream(xmlName);
                if (stream != null)
                {
                    zasob = new XmlDocument();
                    zasob.Load(stream);
                    stream.Close();
                    stream.Dispose();
                    return zasob;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Ładowanie pliku z osadzonych zasobów
        /// </summary>
        public static StreamReader laodFile(string file)
        {
            try
            {
                // The reader takes the resource stream, so disposing the reader also releases the
                // stream.
                return new System.IO.StreamReader(currasm.GetManifestResourceStream(file));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Extrac binary file
        /// </summary>
        /// <param name="file">File name</param>
        /// <returns></returns>
        public static BinaryReader extractBinaryFile(string file)
        {
            try
            {
                // Same rule as laodFile: a missing resource returns null, and the caller disposes
                // the reader it gets.
                return new System.IO.BinaryReader(currasm.GetManifestResourceStream(file));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns full resource names that start with the given prefix, ready to pass to the other
        /// loaders, or an empty array when none match.
        /// </summary>
        public static string[] LoadElementList(string lokalizacja)
        {
            string[] asset = currasm.GetManifestResourceNames();
            List<string> dest = new List<string>();
            for (int i = 0; i < asset.Length; i++)
            {
                if (asset[i].StartsWith(lokalizacja))
                {
                    dest.Add(asset[i]);
                }
            }
            return dest.ToArray();
        }

        #region "Definicje zasobów"

        /// <summary>
        /// Each property below passes through the helper's value on every get; nothing is loaded or
        /// cached in this class.
        /// </summary>
        public static string StyleSheet
        {
            get
            {
                return ReaderPlusHelper.Helper.StyleSheet;
            }
        }

        public static Image LeftMouseClick
        {
            get
            {
                return ReaderPlusHelper.Helper.LeftMouseClick;
            }
        }

        public static Image RightMouseClick
        {
            get
            {
                return ReaderPlusHelper.Helper.RightMouseClick;
            }
        }

        public static Image Chart1Help
        {
            get
            {
                return ReaderPlusHelper.Helper.Chart1Help;
            }
        }

        public static Image Chart2Help
        {
            get
            {
                return ReaderPlusHelper.Helper.Chart2Help;
            }
        }

        public static Image Chart3Help
        {
            get
            {
                return ReaderPlusHelper.Helper.Chart3Help;
            }
        }

        public static Image Chart4Help
        {
            get
            {
                return ReaderPlusHelper.Helper.Chart4Help;
            }
        }
        #endregion
    }
}
