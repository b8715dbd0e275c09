/*
 * Holds a digest value together with its algorithm name.
 */
namespace ZenroFen.Models
{
	public class Digest
	{
		public string Value { get; set; }
		public string Algorithm { get; set; }
	}
}
