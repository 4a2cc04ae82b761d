/*
 * Lists two hash algorithm choices; Sha1 is zero, so it is the default value.
 */
namespace ixneVio.BaseLib
{
	public enum HashType{
		Sha1 = 0,
		Md5
	}
}
