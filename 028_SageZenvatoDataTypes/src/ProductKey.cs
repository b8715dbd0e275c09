using System;

namespace Sage.Zenvato.DataTypes
{
    public class ProductKey
    {
        #region Constructors
        internal ProductKey()
        {
        }

        internal ProductKey(
            ReleaseField release,
            FlavorField flavor,
            CreatedField created,
            UniqueField unique,
            RandomDataField random,
            ChecksumField checksum)
        {
            _release = release;
            _created = created;
            _uniqueId = unique;
            _random = random;
            _check = checksum;
            _flavor = flavor;
        }
        #endregion

        #region Static Methods
        public static ProductKey CreatePurchaseKey(string release, string flavor)
        {
            ProductKey key = new ProductKey();
            Random random = new Random();

            key._release = new ReleaseField(release, random);
            key._provider = new SalesToolFlavorProvider();
            key._flavor = new FlavorField(flavor, key._provider, random);
            key._created = new CreatedField(random);
            key._uniqueId = new UniqueField(random);
            key._random = new RandomDataField(random);
            key._check = new ChecksumField(random);
            key._encoder = new PurchaseKeyEncoder();
            key._decoder = new PurchaseKeyDecoder();
            
            return key;
        }

        public static ProductKey CreatePurchaseKey(string keyAsStr)
        {
            PurchaseKeyDecoder decoder = new PurchaseKeyDecoder();
            ZenvatoFlavorProvider provider = new ZenvatoFlavorProvider();
            ProductKey key = decoder.Decode(keyAsStr, provider);

            key._provider = provider;
            key._encoder = new PurchaseKeyEncoder();
            key._decoder = decoder;

            return key;
        }

        public static ProductKey CreateSalesKey(ProductKey purchaseKey, string release, string flavor)
        {
            ProductKey salesKey = new ProductKey();
            Random random = new Random();

            salesKey._provider = new SalesToolFlavorProvider();
            salesKey._release = new ReleaseField(release, random);
            salesKey._flavor = new FlavorField(flavor, salesKey._provider, random);
            salesKey._created = new CreatedField(random);
            salesKey._uniqueId = new UniqueField(random, purchaseKey._uniqueId);
            salesKey._random = new RandomDataField(random, purchaseKey._random);
            salesKey._check = new ChecksumField(random);
            salesKey._encoder = new SalesKeyEncoder();

            return salesKey;
        }

        public static ProductKey CreateSalesKey(string salesKeyAsStr)
        {
            return (CreateSalesKey(salesKeyAsStr, new ZenvatoFlavorProvider()));
        }

        public static ProductKey CreateSalesKey(string salesKeyAsStr, FlavorProvider provider)
        {
            SalesKeyDecoder decoder = new SalesKeyDecoder();
            ProductKey key = decoder.Decode(salesKeyAsStr, provider);

            key._provider = provider;
            key._encoder = new SalesKeyEncoder();
            key._decoder = decoder;

            return key;
        }
        #endregion

        #region Public Methods
        public void Validate()
        {
            ChecksumField check = new ChecksumField(new Random());

            string uniqueDataR = _uniqueId.Encoded();
            string createDataR = _created.Raw();
            string randomDataR = _random.Raw();
            string flavorDataR = _flavor.Raw();
            string releaseDataR = _release.Raw();

            check.SetRaw(uniqueDataR + createDataR + flavorDataR + releaseDataR);

            string checkDataR = check.Encoded();

            if (0 != _check.CompareTo(check))
            {
                throw (new InvalidProductKey());
            }
        }

        public override string ToString()
        {
            return (_encoder.Encode(_random, _uniqueId, _created, _release, _flavor, _check));
        }
        #endregion

        #region Public Properties
        public string Flavor
        {
            get { return (_flavor.Raw()); }
        }

        public string Release
        {
            get { return (_release.Raw()); }
        }

        public FlavorIndexes[] AvailableFlavors
        {
            get { return (_provider.FlavorList()); }
        }
        #endregion

        #region Private Properties
        private CreatedField _created;
        private FlavorField _flavor;
        private ReleaseField _release;
        private UniqueField _uniqueId;
        private RandomDataField _random;
        private ChecksumField _check;
        private ProductKeyEncoder _encoder;
        private ProductKeyDecoder _decoder;
        private FlavorProvider _provider;
        #endregion
    }
}
