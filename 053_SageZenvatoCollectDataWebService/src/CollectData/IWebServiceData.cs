/*
 * Contract for countable record batches that can be split into sub-ranges.
 */
namespace Sage.Zenvato.CollectData.WebService.Data.CollectData
{
    public interface IWebServiceData
    {
        int Count { get; }
        IWebServiceData GetRange(int beginIndex, int count);
    }
}
