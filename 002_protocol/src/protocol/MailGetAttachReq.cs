namespace protocol
{
	/// <summary>
	/// Takes the attachment of one mail, named as the mark-read request names it: its kind and id.
	/// </summary>
	public class MailGetAttachReq : MailMarkReadReq
	{
	}
}
