using System;

namespace FreeFlow.Client
{
    public enum  Orientation { Vertical, Horizontal };
	
	public enum GridType { Refill, Edit, Folder, Attachment, None};

	/// <summary>
	/// ButtonField sets these from the Operation attribute, and an unlisted name there is rejected.
	/// </summary>
	public enum ButtonOperation {
        Submit, 
        Cancel, 
        Client, 
        Server, 
        Folder,
        BlankForm
    };

    public enum Align { Left, Right, Center };

	public enum RuleStyle { Lowered, Raised, Flat };

	public enum DateTimeType { Date, Time, DateTime };

    public enum FormType { Blank, Admin};

	public enum RaiseFlagBy { TransactionProtocol, DCOM };
    
    public enum ConnectionType { DCOM, HTTP };

    /// <summary>
    /// Client-side script implementation languages.
    /// </summary>
    public enum ClientScriptLanguage
    {
        /// <summary>
        /// ECMAScript implementation language Microsoft. Compatible with new Web standards and fast execution speeds.
        /// </summary>
        JScript,

        /// <summary>
        /// Visual Basic for Scripting (Server-Side Active Scripting only). Microsoft scripting sublanguage, based on Visual Basic.
        /// </summary>
        VBScript,
    }

    /// <summary>
    /// Event names are kept as constants so callers match the exact spelling.
    /// </summary>
    public static class ClientScriptEventName
    {
        public const string OnClick = "OnClick";
    }

    /// <summary>
    /// Exposes only a read-only id; FolderPage implements it but also lets callers set the id.
    /// </summary>
    public interface IFolder
    {
        string FolderId { get; }
    }
}

namespace FreeFlow
{
    public enum AlertType { ToDo, Watch, Deletion };

    public enum AttachmentType { Folder, Service, Map, Procedure, Script, Jscript, FileAttachment };

    public enum FieldUsage
    {
        /// <summary>
        /// Gives the display text for ReadOnly, since the member name cannot contain a hyphen.
        /// </summary>
        [EnumDescription("Read-only")]
        ReadOnly,
        Hidden,
        Optional,
        Required
    };

    /// <summary>
    /// Attachments are looked up by kind, file name and owner; StatusField asks for procedure
    /// images owned by its form's procedure.
    /// </summary>
    public interface IGetAttachment
    {
        byte[] GetAttachment(AttachmentType type, string file, string owner);
    }

    public enum UserActionType { Form, Confirm, NonConfirm, InitiationAction, NoteAction, UserAction };
}
