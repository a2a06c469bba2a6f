using System;
using System.Data;
using System.Text;
using System.IO;

namespace FreeFlow.Administration
{
	/// <summary>
	/// Represents an attachment on the server (large data blob).
	/// </summary>
	public class Attachment : DatabaseAware, IDeletable
	{
		private int size;
		private string fileName;
		private AttachmentType type;
		private string owner;

		internal Attachment( Server server, IDataReader reader ) : base( server )
		{
			// A NULL size leaves Size at 0.
			if ( reader[ "eSize" ] != DBNull.Value )
				size = Convert.ToInt32( reader[ "eSize" ] );

			ParseKey( reader[ "eKey" ].ToString(), out type, out owner, out fileName );
		}

		internal static void ParseKey( string key, out AttachmentType type, out string owner, out string fileName )
		{
			// The key has the form type number, tab, owner, tab, file name. Fewer than three parts
			// throws IndexOutOfRangeException, and any extra parts are ignored.
			string [] vals = key.Split( '\t' );
			// A non-numeric type throws FormatException. The enum cast does not check that the
			// value is defined.
			type = (AttachmentType) int.Parse( vals[ 0 ] );
			owner = vals[ 1 ];
			fileName = vals[ 2 ];
		}

		internal static string ByteArrayToString( byte [] data )
		{
			// Null data gives an empty string, never null.
			if ( data == null )
				return "";

			using( MemoryStream ms = new MemoryStream( data ) )
			{
				// A leading UTF-8 byte order mark is skipped rather than returned as text.
				StreamReader sr = new StreamReader( ms, Encoding.UTF8 );
				return sr.ReadToEnd();
			}
		}

		/// <summary>
		/// The size of the attachment.
		/// </summary>
		public int Size
		{
			get { return size; }
		}

		/// <summary>
		/// The filename of the attachment.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// The type of the attachment.
		/// </summary>
		public AttachmentType Type
		{
			get { return type; }
		}

		/// <summary>
		/// The owner of the attachment.
		/// </summary>
		public string Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Reads the attachment from the server.
		/// </summary>
		/// <returns>A byte array with the data.</returns>
		public byte [] GetData()
		{
			// Each call reads the data from the server again, with no caching.
			return this.Server.GetAttachment( type, fileName, owner );
		}

		/// <summary>
		/// Saves the attachment to a file.
		/// </summary>
		/// <param name="fileName">File name to save to (full path).</param>
		public void SaveToFile( string fileName )
		{
			// this.fileName is the name on the server, while the parameter is the local target
			// path.
			this.Server.SaveAttachmentToFile( type, this.fileName, owner, fileName );
		}

		/// <summary>
		/// Deletes the attachment.
		/// </summary>
		public void Delete()
		{
			// Only the server copy is removed. This object keeps its values afterwards.
			this.Server.DeleteAttachment( type, fileName, owner );
		}
	}
}
