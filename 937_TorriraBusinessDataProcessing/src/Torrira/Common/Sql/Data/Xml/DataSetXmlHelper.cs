/*
 * Wraps one DataSet, given to the constructor, and moves it to and from XML in files, streams and
 * strings, plus XSLT transforms of that XML. Every instance method works on the same dataset, so
 * the load methods add to whatever it already holds. TransformMSXML chains the pieces: the DataSet
 * becomes a string through GetXmlFromDataset, the string-based TransformInMemory compiles the
 * stylesheet and hands off to the overload that runs it, and the result is written to the output
 * stream as UTF-16.
 */
using System.Xml.Xsl;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Torrira.Common.Sql.Data.Xml
{
	public class DataSetXmlHelper
	{
		DataSet dataset = null;
		public DataSetXmlHelper(DataSet dataset)
		{
			this.dataset=dataset;
		}

		public void SaveToFile(string filename)
		{
			// FileMode.Create overwrites an existing file; closing the writer also closes the file
			// stream.
			XmlTextWriter w=new XmlTextWriter(new FileStream(filename,FileMode.Create),Encoding.UTF8);
			dataset.WriteXml(w);
			w.Close();
		}

        /// <summary>
        /// Saves the DataSet to the given stream and sets the position to the start
        /// </summary>
        /// <param name="stream"></param>
        public void SaveToStream(Stream stream)
        {
            XmlTextWriter w = new XmlTextWriter(stream, Encoding.UTF8);
            dataset.WriteXml(w);
            // The writer is not closed, so the caller's stream stays open; it is rewound when
            // possible so it can be read straight away.
            if (stream.CanSeek)
                stream.Position = 0;
        }

		public void LoadFromFile(string filename)
		{
			XmlTextReader r=new XmlTextReader(new FileStream(filename,FileMode.Open));
			try{
				// Constraint checking is turned off so rows that break keys or relations still
				// load, and it stays off after the load.
				dataset.EnforceConstraints=false;
				dataset.ReadXml(r);
			}
			finally{r.Close();}
		}

		public void TransformMSXML(string xsltdoc, Stream output)
		{
			string result=TransformInMemory(xsltdoc,GetXmlFromDataset());
			// Encoding.Unicode writes UTF-16; the writer is only flushed, so the output stream
			// remains open.
			StreamWriter sw=new StreamWriter(output,Encoding.Unicode);
			sw.Write(result);
			sw.Flush();
		}

        /// <summary>
        /// Input character checking is off and DTDs are parsed with no resolver; the output is
        /// UTF-8 without an XML declaration, collected in a StringBuilder and returned as a string.
        /// </summary>
        public static string TransformInMemory(System.Xml.Xsl.XslCompiledTransform transform, string input)
		{
			StringBuilder sb=new StringBuilder();
            
            XmlReaderSettings xrs = new XmlReaderSettings();
            xrs.CheckCharacters = false;
            xrs.DtdProcessing = DtdProcessing.Parse;
            xrs.XmlResolver = null;
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Encoding = Encoding.UTF8;
            xws.OmitXmlDeclaration = true;
            xws.CheckCharacters = false;
            
            XmlReader reader = XmlReader.Create(new StringReader(input), xrs);
            XmlWriter writer = XmlWriter.Create( sb, xws );
			XPathDocument doc=new XPathDocument(reader);

            transform.Transform(doc, writer);

			return sb.ToString();
		}

        public static string TransformInMemory(string transform, string input)
        {
            XsltSettings xs = new XsltSettings();
            xs.EnableScript = true;
            xs.EnableDocumentFunction = true;

            System.Xml.Xsl.XslCompiledTransform xct = new System.Xml.Xsl.XslCompiledTransform();
            // The stylesheet is compiled again on each call, with script and the document()
            // function allowed and a URL resolver for includes.
            xct.Load(XmlReader.Create(new StringReader(transform)), System.Xml.Xsl.XsltSettings.TrustedXslt, new XmlUrlResolver());
            
            return TransformInMemory(xct, input);
        }

        public string GetXmlFromDataset()
        {
            return dataset.GetXml();
        }

        public XmlDataDocument GetXmlDataDocumentFromDataset()
        {
            return new XmlDataDocument(dataset);
        }

        public DataSet GetDataSetFromXml( string xmlstring )
        {
            // The document is bound to the dataset, so LoadXml fills the dataset's tables, and the
            // same dataset instance is returned.
            XmlDataDocument doc = new XmlDataDocument(dataset);
            doc.LoadXml(xmlstring);
            return dataset;
        }

        /// <summary>
        /// Loads the XmlString from Dataset
        /// </summary>
        public void LoadDataSetFromXml(string xmlstring)
        {
                // ReadXml adds to the dataset's existing tables and rows instead of replacing
                // them.
                dataset.ReadXml(new XmlTextReader(new StringReader(xmlstring)));
        }
	}
}
