using System;

namespace Sage.Zenvato.DataTypes
{
    abstract class KeyField
    {
        #region Constructors
        protected KeyField(Random random, int fieldSize)
        {
            _random = random;
            _fieldSize = fieldSize;
        }
        #endregion

        #region Public Methods
        public abstract string Encoded();
        public abstract string Raw();
        #endregion

        #region Protected Methods
        protected int GetIndexForValue(char val)
        {
            return (Array.IndexOf(_validEncodedValues, val));
        }

        protected int GetRandomIndex(int[] keys)
        {
            int count = keys.Length;
            int index = 0;

            if (count > 1)
            {
                index = _random.Next(count - 1);
            }

            return (keys[index]);
        }

        protected char GetCharAtRandomIndex(int[] keys)
        {
            return (_validEncodedValues[GetRandomIndex(keys)]);
        }
        #endregion

        #region Public Properties
        public int Size
        {
            get { return (_fieldSize); }
        }
        #endregion

        #region Protected Properties
        protected Random _random;
        protected readonly int _fieldSize;
        protected char[] _validEncodedValues = new char[]
        {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R',
            'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', '2', '3', '4', '5', '6', '7', '8', '9'
        };
        #endregion
    }
}
