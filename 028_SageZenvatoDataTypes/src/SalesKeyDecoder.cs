using System;

namespace Sage.Zenvato.DataTypes
{
    class SalesKeyDecoder : ProductKeyDecoder
    {
        public ProductKey Decode(string key, FlavorProvider provider)
        {
            if (null == key)
            {
                throw (new InvalidProductKey());
            }

            Random random = new Random();
            string purchaseKey = key.Replace("-", "");

            if (30 != purchaseKey.Length)
            {
                throw (new InvalidProductKey());
            }

            // calculate are offsets
            const int CHECK_SIZE = 5;
            const int UNIQUE_SIZE = 6;
            const int CREATE_SIZE = 12;
            const int RANDOM_SIZE = 2;
            const int FLAVOR_SIZE = 1;
            const int RELEASE_SIZE = 4;

            int flavor_offset = 3;
            string flavorDataR = purchaseKey.Substring(flavor_offset, FLAVOR_SIZE);
            int checkId_offset = 21;
            string checkDataR = purchaseKey.Substring(checkId_offset, CHECK_SIZE);
            int uniqueId_offset = 0;
            string uniqueDataR = purchaseKey.Substring(uniqueId_offset, 3) + purchaseKey.Substring(uniqueId_offset + 4, 3); ;
            int created_offset = 7;
            string createDataR = purchaseKey.Substring(created_offset, CREATE_SIZE);
            int random_offset = 19;
            string randomDataR = purchaseKey.Substring(random_offset, RANDOM_SIZE);
            int release_offset = 26;
            string releaseDataR = purchaseKey.Substring(release_offset, RELEASE_SIZE);

            RandomDataField random_data = new RandomDataField(random, randomDataR);
            UniqueField unique_data = new UniqueField(random, uniqueDataR);
            CreatedField created_data = new CreatedField(random, createDataR);
            FlavorField flavor_data = new FlavorField(random, provider, flavorDataR);
            ReleaseField release_data = new ReleaseField(random, releaseDataR);
            ChecksumField check_data = new ChecksumField(random, checkDataR);

            if (false == created_data.ValidDate)
            {
                throw (new InvalidProductKey());
            }

            return (new ProductKey(release_data,
                flavor_data,
                created_data,
                unique_data,
                random_data,
                check_data));
        }
    }
}
