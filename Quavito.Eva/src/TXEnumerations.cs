/*
 * Declares TXMode with two values and TXType with four values.
 */
namespace Quavito.Eva
{
	public enum TXMode {Immediately, Deferred}
	
	public enum TXType { Read, Write, UpgradeRead, CommitValidate}
}
