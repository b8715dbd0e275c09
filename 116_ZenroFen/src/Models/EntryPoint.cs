/*
 * Pairs an assembly string with a certificate string.
 */
namespace ZenroFen.Models
{
	public class EntryPoint
	{
		public string Assembly { get; set; }
		public string Certificate { get; set; }
	}
}
