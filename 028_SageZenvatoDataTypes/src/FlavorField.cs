using System;

namespace Sage.Zenvato.DataTypes
{
    class FlavorField : KeyField
    {
        #region Constructors
        public FlavorField(string flavor, FlavorProvider flavorProvider, Random random)
            : base(random, 1)
        {
            _flavor = flavor;
            _provider = flavorProvider;
        }

        public FlavorField(Random random, FlavorProvider flavorProvider, string encodedFlavor)
            : base(random, 1)
        {
            _provider = flavorProvider;

            int index = GetIndexForValue(encodedFlavor[0]);

            foreach (FlavorIndexes flavorIndexes in _provider.FlavorList())
            {
                foreach (int value in flavorIndexes.Indexes)
                {
                    if (index == value)
                    {
                        _flavor = flavorIndexes.FlavorCode;
                        return;
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        public override string Encoded()
        {
            FlavorIndexes[] flavors = _provider.FlavorList();
            int found = -1;

            for (int i = 0; i < flavors.Length; i++)
            {
                if (0 == flavors[i].FlavorCode.CompareTo(_flavor))
                {
                    found = i;
                    break;
                }
            }

            return (_validEncodedValues[GetRandomIndex(flavors[found].Indexes)].ToString());
        }

        public override string Raw()
        {
            return (_flavor);
        }
        #endregion

        #region Private Properties
        private FlavorProvider _provider;
        private string _flavor = string.Empty;
        #endregion
    }
}
