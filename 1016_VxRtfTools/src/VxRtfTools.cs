/*
 * Converts RTF strings to HTML or plain text with the Itenso RTF parser, interpreter and
 * converters, exposed through a COM-style interface. Both paths parse the input into a group tree
 * first; the HTML path then builds a document model, renders it, and strips a list of inline style
 * fragments plus background colours. That list lives in static fields shared by every instance. It
 * is loaded lazily from a config file beside the web app or the assembly, or from built-in
 * defaults, and a file watcher marks it stale when the file changes. Conversion errors are
 * appended to a log file, and the caller gets the input back with an error prefix.
 */
using Itenso.Rtf;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Converter.Image;
using Itenso.Rtf.Converter.Text;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Parser;
using Itenso.Rtf.Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Web;

namespace VxRtfTools {
	/// <summary>
	/// The fixed GUID gives the interface a stable identity for COM clients across rebuilds.
	/// </summary>
	[Guid("3E04F345-10B7-41f5-9E7A-9507A08C9E24")]
	public interface IVxRtfTools {
		string RTFtoHTML( string _rtfText );

		string RTFtoText( string _rtfText );

	}

	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM clients reach the
	/// methods only through IVxRtfTools.
	/// </summary>
	[ClassInterface( ClassInterfaceType.None )]
	public class VxRtfTools : IVxRtfTools {

		private const Boolean TRACE_ENABLED = false;
		private const String LOG_FILENAME = "VxRtfTools.log";
		private const String CONFIG_FILENAME = "VxRtfTools.config";

		private static Boolean isConfigLoaded = false;
		private static FileSystemWatcher configFileWatcher = null;
		private static List<String> listOfTextToClean = new List<String>();

		#region  ===== Convert RTF to HTML =====

		public String RTFtoHTML( String _rtfText ) {
			try {
				WriteTrace( " RTFtoHTML(string _rtfText)" );
				// The cleanup list must be current before the replace loop reads it.
				LoadConfig();
				IRtfGroup rtfStructure = ParseRtf( _rtfText );
				IRtfDocument htmlConvertedString = InterpretRtfToHtml( rtfStructure );
				String _htmlCated = ConvertHmtl( htmlConvertedString );

				WriteTrace( "QTY String to replace:" + listOfTextToClean.Count.ToString() );
				// Each entry is removed as a literal, case-sensitive substring, in list order.
				foreach ( String _templatetoCat in listOfTextToClean ) {
					WriteTrace( "Replace: " + _templatetoCat );
					_htmlCated = _htmlCated.Replace( _templatetoCat, "" );
				}
				// Drops any background colour whose hex part is letters or digits. For example,
				// "color:#000;background-color:#ffffff;" becomes "color:#000;".
				_htmlCated = Regex.Replace( _htmlCated, "background-color:#([a-zA-Z]|[0-9])*;", "" );
				// Styles emptied by the removals above collapse to a space. For example, a span
				// styled "font-family:Arial;font-size:10pt;" becomes style="" and then just a
				// space.
				_htmlCated = _htmlCated.Replace( "style=\"\"", " " );

				return _htmlCated;
			} catch ( Exception _err ) {
				WriteLog( _err, _rtfText );
				// The input is HTML-encoded so the fallback can be shown as HTML without the raw
				// RTF being read as markup.
				_rtfText = "(Error converting RTFtoHTML) " + HttpUtility.HtmlEncode( _rtfText );
			}
			return _rtfText;
		}

		/// <summary>
		/// A missing watcher forces a reload once the file appears. When the file is missing,
		/// disposing the watcher resets the loaded flag, so a list read earlier from the file is
		/// replaced by the defaults. Any failure, such as a read error after the list was cleared,
		/// also falls back to the defaults.
		/// </summary>
		private void LoadConfig() {
			try {
				bool _isConfigFileExist = System.IO.File.Exists( GetConfigFileName() );
				WriteTrace( "_isConfigFileExist: " + _isConfigFileExist );
				WriteTrace( " isConfigLoaded   : " + isConfigLoaded );

				if ( _isConfigFileExist ) {

					if ( configFileWatcher == null ) {
						isConfigLoaded = false;
						InitConfigFileWatcher();
					}

					if ( !isConfigLoaded ) {
						LoadConfigFile();
					}

				} else {

					if ( configFileWatcher != null ) {
						UnInitConfigFileWatcher();
					}

					if ( !isConfigLoaded ) {
						LoadConfigDefault();
					}

				}
			} catch ( Exception _err ) {
				WriteLog( _err, "We will Load the Default list instead" );
				LoadConfigDefault();
			}

		}

		private void LoadConfigDefault() {
			WriteTrace( " LoadConfigDefault() Load the Default list instead" );
			listOfTextToClean.Clear();
			listOfTextToClean.Add( "font-family:MS Sans Serif;font-size:10pt;" );
			listOfTextToClean.Add( "font-family:MS Sans Serif;font-size:9pt;" );
			listOfTextToClean.Add( "font-family:MS Sans Serif;font-size:8pt;" );
			listOfTextToClean.Add( "font-family:Arial;font-size:11pt;" );
			listOfTextToClean.Add( "font-family:Arial;font-size:10pt;" );
			listOfTextToClean.Add( "font-family:Arial;font-size:9pt;" );
			listOfTextToClean.Add( "font-family:Arial;font-size:8pt;" );
			isConfigLoaded = true;
		}

		private void LoadConfigFile() {
			WriteTrace( " LoadConfigFile()" );
			listOfTextToClean.Clear();
			String[] lines = System.IO.File.ReadAllLines( GetConfigFileName() );
			foreach ( String line in lines ) {
				// Blank lines and lines whose first non-space character is "#" are skipped. Kept
				// lines are stored untrimmed, so trailing spaces become part of the text to match.
				if ( line.Trim().Length > 0 && !line.TrimStart().StartsWith( "#" ) ) {
					listOfTextToClean.Add( line );
				}
			}
			isConfigLoaded = true;
		}

		private void InitConfigFileWatcher() {
			WriteTrace( " InitConfigFileWatcher()" );
			// The watcher covers only the config file's directory, filtered to that one name.
			configFileWatcher = new FileSystemWatcher( GetConfigFileDirectory() );
			configFileWatcher.Filter = CONFIG_FILENAME;
			configFileWatcher.Changed += new FileSystemEventHandler( OnConfigFileChanged );
			configFileWatcher.Created += new FileSystemEventHandler( OnConfigFileChanged );
			configFileWatcher.Deleted += new FileSystemEventHandler( OnConfigFileChanged );
			// The handler takes FileSystemEventArgs, which RenamedEventArgs derives from, so the
			// same method serves renames.
			configFileWatcher.Renamed += new RenamedEventHandler( OnConfigFileChanged );
			configFileWatcher.EnableRaisingEvents = true;
		}

		private void UnInitConfigFileWatcher() {
			WriteTrace( " UnInitConfigFileWatcher()" );
			configFileWatcher.EnableRaisingEvents = false;
			configFileWatcher.Dispose();
			configFileWatcher = null;
			isConfigLoaded = false;
		}

		/// <summary>
		/// Runs on a watcher thread and only marks the list stale. The actual reload happens on the
		/// next RTFtoHTML call.
		/// </summary>
		private static void OnConfigFileChanged( object source, FileSystemEventArgs e ) {
			WriteTrace( " OnConfigFileChange(object source, FileSystemEventArgs e)" );
			isConfigLoaded = false;
		}

		#endregion

		#region  ===== Convert RTF to Text =====

		public String RTFtoText( String _rtfText ) {
			try {
				IRtfGroup rtfStructure = ParseRtf( _rtfText );
				return InterpretRtfToText( rtfStructure );
			} catch ( Exception _err ) {
				WriteLog( _err, _rtfText );
				// Unlike the HTML fallback, the text fallback returns the input unencoded.
				_rtfText = "(Error converting RTFtoText) " + _rtfText;
			}
			return _rtfText;
		}

		#endregion

		#region  ===== Convert RTF Helper =====

		private static IRtfGroup ParseRtf( String _rtfText ) {
			RtfParserListenerStructureBuilder structureBuilder = new RtfParserListenerStructureBuilder();
			RtfParser parser = new RtfParser( new IRtfParserListener[] { structureBuilder } );
			// Text after the closing brace of the root group is ignored instead of being parsed.
			parser.IgnoreContentAfterRootGroup = true;
			parser.Parse( new RtfSource( _rtfText ) );

			return structureBuilder.StructureRoot;
		}

		private static IRtfDocument InterpretRtfToHtml( IRtfGroup rtfStructure ) {
			RtfImageConverter imageConverter = null;

			// Builds the document model that ConvertHmtl renders to HTML.
			var intepretedHTML = RtfInterpreterTool.BuildDoc(
							  rtfStructure,
							  new IRtfInterpreterListener[] { null, imageConverter }
							  );

			return intepretedHTML;
		}

		private static String InterpretRtfToText( IRtfGroup rtfStructure ) {
			RtfTextConverter textConverter = new RtfTextConverter();
			RtfInterpreterTool.Interpret(
				  rtfStructure,
				  new IRtfInterpreterListener[] { null, textConverter }
				  );

			// PlainText is read after Interpret returns, once the converter has received the whole
			// tree.
			return textConverter.PlainText;
		}
		#endregion

		#region  ===== LOGGING =====

		private static String GetLogFileName() {
			String _logFilename;
			// In a web app the path resolves through MapPath against the current request.
			// Otherwise it points at the assembly's directory.
			if ( HttpContext.Current != null ) {
				// running in IIS context should use HTTPContext
				_logFilename = HttpContext.Current.Server.MapPath( LOG_FILENAME );
			} else {
				// running in any executable context
				_logFilename = Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetName().CodeBase ) + "\\" + LOG_FILENAME;
				_logFilename = _logFilename.Replace( "file:\\", "" );
			}
			return _logFilename;
		}

		private static String GetConfigFileName() {
			String _configFilename;
			if ( HttpContext.Current != null ) {
				// running in IIS context should use HTTPContext
				_configFilename = HttpContext.Current.Server.MapPath( CONFIG_FILENAME );
			} else {
				// running in any executable context
				_configFilename = Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetName().CodeBase ) + "\\" + CONFIG_FILENAME;
				// Strips the URI prefix exactly as in GetLogFileName.
				_configFilename = _configFilename.Replace( "file:\\", "" );
			}
			return _configFilename;
		}

		private static String GetConfigFileDirectory() {
			String _configDirectory;
			if ( HttpContext.Current != null ) {
				// running in IIS context should use HTTPContext
				_configDirectory = HttpContext.Current.Server.MapPath( "." );
			} else {
				// running in any executable context
				_configDirectory = Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetName().CodeBase );
				// Strips the URI prefix exactly as in GetLogFileName.
				_configDirectory = _configDirectory.Replace( "file:\\", "" );
			}
			return _configDirectory;
		}

		/// <summary>
		/// Appends to the log file rather than overwriting it. Any failure while logging is
		/// swallowed, so the caller still gets its fallback string.
		/// </summary>
		private static void WriteLog( Exception _err, String _text ) {
			try {
				// Create the writer for data.
				StreamWriter w = new StreamWriter( GetLogFileName(), true );

				// write the error header info
				w.WriteLine( "--- Exception converting rtf text to HTML ----------------------" );
				w.WriteLine( DateTime.Now.ToString() + " (Local Time)" );
				w.WriteLine( DateTime.Now.ToUniversalTime().ToString() + " (UTC Time)" );
				w.WriteLine();
				w.WriteLine( "--- Exception Details ------------------------------------------" );
				w.WriteLine( _err.Message );
				w.WriteLine( _err.StackTrace );
				w.WriteLine();
				w.WriteLine( "--- Begin Of The RTF stream ------------------------------------" );
				w.WriteLine( _text );
				w.WriteLine( "--- End Of The RTF stream --------------------------------------" );
				w.WriteLine();
				w.WriteLine();

				// Update the underlying file.
				w.Flush();
				w.Close();
			} catch ( Exception ) { }
		}

		private static void WriteTrace( String _text ) {
		}

		#endregion

		/// <summary>
		/// Renders the interpreted document with fixed settings: hidden text and visual hyperlinks
		/// are not converted, and no title or image path is set.
		/// </summary>
		private static String ConvertHmtl( IRtfDocument rtfDocument ) {
			RtfHtmlConvertSettings _hmtlSettings = new RtfHtmlConvertSettings();
			_hmtlSettings.CharacterSet = "utf-16";
			_hmtlSettings.ConvertScope = RtfHtmlConvertScope.Content;
			_hmtlSettings.Title = "";
			_hmtlSettings.ImagesPath = "";
			_hmtlSettings.IsShowHiddenText = false;
			_hmtlSettings.UseNonBreakingSpaces = false;
			_hmtlSettings.ConvertVisualHyperlinks = false;
			_hmtlSettings.SpecialCharsRepresentation = " ";

			return new RtfHtmlConverter( rtfDocument, _hmtlSettings ).Convert();
		}

	}
}
