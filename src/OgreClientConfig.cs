/*
 * Holds the window size and resource folder, defaulting to 1024 by 768 and "resources", and
 * overwrites all three from an XML settings file when Load finds one.
 */
using System.IO;
using System.Xml.Linq;

namespace Meridian59.Ogre
{
    internal sealed class OgreClientConfig
    {
        internal int DisplayWidth { get; private set; } = 1024;

        internal int DisplayHeight { get; private set; } = 768;

        internal string ResourcesPath { get; private set; } = "resources";

        /// <summary>
        /// Reads the first of the two files that exists; with neither, the defaults stay.
        /// </summary>
        internal void Load(string configFile, string fallbackConfigFile)
        {
            string file = File.Exists(configFile) ? configFile : fallbackConfigFile;
            if (!File.Exists(file))
            {
                return;
            }

            XElement root = XDocument.Load(file).Root;
            // A missing display element, width or height, or a non-integer value throws; a missing
            // folder attribute sets ResourcesPath to null.
            XElement display = root.Element("display");
            DisplayWidth = (int)display.Attribute("width");
            DisplayHeight = (int)display.Attribute("height");
            ResourcesPath = (string)root.Element("resources").Attribute("folder");
        }
    }
}
