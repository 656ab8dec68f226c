/*
 * Declares enums naming authentication methods and content disposition kinds, each member given an
 * explicit integer value.
 */
namespace WelraVia
{
    public enum AuthType
	{
		Plain = 0,
		APOP = 1,
		LOGIN = 2,
		CRAM_MD5 = 3,
		DIGEST_MD5 = 4,
	}

	public enum ContentDisposition_enum
	{
		Attachment = 0,
		Inline = 1,
		NotSpecified = 30,
		Unknown = 40,
	}
}
