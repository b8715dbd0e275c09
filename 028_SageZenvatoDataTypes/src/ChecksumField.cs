using System;
using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    class ChecksumField : KeyField, IComparable
    {
        #region Constructors
        public ChecksumField(Random random)
            : base(random, 5)
        {
        }

        public ChecksumField(Random random, string checkSum)
            : this(random)
        {
            // the first character is random filler
            _randomChar = checkSum[0];

            int value = 0;
            for (int i = 1; i < checkSum.Length; i++)
            {
                value = value * 10 + GetIndexFromRandom(Numbers, checkSum[i]);
            }

            _checksum = value.ToString();
        }
        #endregion

        #region Public Methods
        public void SetRaw(string raw)
        {
            _raw = raw;
        }

        public override string Encoded()
        {
            if (Size != _data.Length && 0 < _raw.Length)
            {
                int sum = 0;

                foreach (char c in _raw)
                {
                    sum += c;
                }

                StringBuilder sb = new StringBuilder();

                _randomChar = _validEncodedValues[_random.Next(_validEncodedValues.Length - 1)];
                _checksum = sum.ToString();

                sb.Append(_randomChar);
                sb.Append(GetNumber(sum));

                _data = sb.ToString();
            }

            return (_data);
        }

        public override string Raw()
        {
            return (_raw);
        }

        public int CompareTo(object obj)
        {
            ChecksumField other = obj as ChecksumField;

            if (null == other)
            {
                throw (new Exception("expecting a type of ChecksumField"));
            }

            int otherValue = Convert.ToInt32(other._checksum);
            int thisValue = Convert.ToInt32(_checksum);

            if (otherValue < thisValue)
            {
                return (-1);
            }
            if (otherValue > thisValue)
            {
                return (1);
            }

            return (0);
        }
        #endregion

        #region Private Methods
        private int GetIndexFromRandom(int[][] list, char val)
        {
            for (int i = 0; i < list.Length; i++)
            {
                foreach (int index in list[i])
                {
                    if (val == _validEncodedValues[index])
                    {
                        return (i);
                    }
                }
            }

            return (-1);
        }

        private string GetNumber(int number)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char digit in number.ToString("0000"))
            {
                sb.Append(GetCharAtRandomIndex(Numbers[digit - '0']));
            }

            return (sb.ToString());
        }
        #endregion

        #region Private Properties
        private char _randomChar;
        private string _data = string.Empty;
        private string _raw = string.Empty;
        private string _checksum = string.Empty;
        private int[][] Numbers = new int[][]
        {
            new int[] { 11, 14, 16, 19, 21 },
            new int[] { 12, 15, 17, 18, 22 },
            new int[] { 13, 24 },
            new int[] { 2, 25 },
            new int[] { 3, 26 },
            new int[] { 4, 27 },
            new int[] { 5, 28 },
            new int[] { 6, 29 },
            new int[] { 7, 30 },
            new int[] { 8, 31 }
        };
        #endregion
    }
}
