using System.Xml;
using System.IO;

namespace FreeFlow.Administration
{
	/// <summary>
	/// Represents an authentication script on the server.
	/// </summary>
	public class AuthenticationScript : DatabaseAware, IUpdatable, IDeletable
	{
		private AuthenticationScriptCollection owner;
		private string name;
		private string script;

		internal AuthenticationScript( Server server, AuthenticationScriptCollection owner, XmlNode xml ) : base( server )
		{
			// The script text is fetched from the server as soon as the object is built. It is
			// keyed by name and "oa", the same key ApplyChanges and Delete use.
			LoadScript( owner, xml.Attributes[ "Name" ].Value,
				this.Server.GetAttachment( AttachmentType.Script, xml.Attributes[ "Name" ].Value, "oa" ) );
		}

		internal AuthenticationScript( Server server, AuthenticationScriptCollection owner, string name, byte [] data ) : base( server )
		{
			LoadScript( owner, name, data );
		}

		private void LoadScript( AuthenticationScriptCollection owner, string name, byte [] data )
		{
			this.owner = owner;
			this.name = name;
			// With null data the script stays null rather than becoming an empty string.
			if ( data != null )
			{
				script = Attachment.ByteArrayToString( data );
			}
		}

		/// <summary>
		/// Determines if this script is the guest user script.
		/// </summary>
		public bool IsGuestScript
		{
			// True only when the owner's guest script is this very instance.
			get { return owner.GuestUserScript == this; }
		}

		/// <summary>
		/// The name of the script.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets or sets the script.
		/// </summary>
		public string Script
		{
			get { return script; }
			set { script = value; }
		}

		#region IUpdatable implementation

		public void ApplyChanges()
		{
			using(MemoryStream ms = new MemoryStream())
			{
				// StreamWriter's default UTF-8 encoding matches the UTF-8 read in
				// ByteArrayToString. A null script is written as an empty array.
				using( StreamWriter sw = new StreamWriter( ms ) )
				{
					sw.Write( script );
					// Flush pushes buffered text into the stream before ToArray copies it.
					sw.Flush();
					byte [] data = ms.ToArray();
					this.Server.SetAttachment( AttachmentType.Script, name, "oa", data );
				}
			}
		}

		#endregion
		#region IDeletable implementation

		public void Delete()
		{
			// The server copy is deleted first. If that throws, the script stays in the owner
			// collection.
			this.Server.DeleteAttachment( AttachmentType.Script, name, "oa" );
			owner.Remove( this );
		}

		#endregion
	}
}
