using System;
using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    class RandomDataField : KeyField
    {
        #region Constructors
        public RandomDataField(Random random)
            : base(random, 2)
        {
        }

        public RandomDataField(Random random, RandomDataField attachedRandom)
            : this(random)
        {
            _attachedRandom = attachedRandom;
        }

        public RandomDataField(Random random, string data)
            : this(random)
        {
            _data = data;
        }
        #endregion

        #region Public Methods
        public override string Encoded()
        {
            if (Size != _data.Length)
            {
                StringBuilder sb = new StringBuilder();

                // the last character is taken from the attached field, if any
                int count = Size;
                if (null != _attachedRandom)
                {
                    count--;
                }

                for (int i = 0; i < count; i++)
                {
                    sb.Append(_validEncodedValues[_random.Next(_validEncodedValues.Length - 1)]);
                }

                if (null != _attachedRandom)
                {
                    sb.Append(_attachedRandom.Raw().Substring(1, 1));
                }

                _data = sb.ToString();
            }

            return (_data);
        }

        public override string Raw()
        {
            return (_data);
        }
        #endregion

        #region Private Properties
        private RandomDataField _attachedRandom;
        private string _data = string.Empty;
        #endregion
    }
}
