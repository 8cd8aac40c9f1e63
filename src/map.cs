/*
 * Maps the six attributes of a map root element for XmlSerializer. All values are kept as strings,
 * so callers must parse width, height and tile sizes themselves.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO.Compression;
using UnityEngine;

	public class map
	{
		[XmlAttribute("version")]
		public string version;
		[XmlAttribute("orientation")]
		public string orientation;
		[XmlAttribute("width")]
		public string width;
		[XmlAttribute("height")]
		public string height;
		[XmlAttribute("tilewidth")]
		public string tilewidth;
		[XmlAttribute("tileheight")]
		public string tileheight;
    }
