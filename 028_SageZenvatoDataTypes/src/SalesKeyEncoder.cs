using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    class SalesKeyEncoder : ProductKeyEncoder
    {
        public string Encode(RandomDataField randomData, UniqueField unique, CreatedField created,
            ReleaseField release, FlavorField flavor, ChecksumField check)
        {
            StringBuilder sb = new StringBuilder();
            int size = 0;

            // gather up the data
            string uniqueDataR = unique.Encoded();
            size += uniqueDataR.Length;

            string createDataR = created.Raw();
            string createDataE = created.Encoded();
            size += createDataE.Length;

            string randomDataR = randomData.Raw();
            string randomDataE = randomData.Encoded();
            size += randomDataE.Length;

            string flavorDataR = flavor.Raw();
            string flavorDataE = flavor.Encoded();
            size += flavorDataE.Length;

            string releaseDataR = release.Raw();
            string releaseDataE = release.Encoded();
            size += releaseDataE.Length;

            check.SetRaw(uniqueDataR + createDataR + flavorDataR + releaseDataR);
            string checkDataE = check.Encoded();
            size += checkDataE.Length;

            // assemble
            sb.Append(uniqueDataR.Substring(0, 3));
            sb.Append(flavorDataE.ToString());
            sb.Append(uniqueDataR.Substring(3, 3));
            sb.Append(createDataE.ToString());
            sb.Append(randomDataE.ToString());
            sb.Append(checkDataE.ToString());
            sb.Append(releaseDataE.ToString());

            return sb.ToString();
        }
    }
}
