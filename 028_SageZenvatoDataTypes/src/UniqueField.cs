using System;
using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    class UniqueField : KeyField
    {
        #region Constructors
        public UniqueField(Random random)
            : base(random, 6)
        {
        }

        public UniqueField(Random random, UniqueField useAsBase)
            : this(random)
        {
            _data = useAsBase._data;
        }

        public UniqueField(Random random, string useAsBase)
            : this(random)
        {
            _data = useAsBase;
        }
        #endregion

        #region Public Methods
        public override string Encoded()
        {
            if (Size != _data.Length)
            {
                int machineSum = 0;
                int processorSum = 0;

                // build two numbers from the machine information
                foreach (char c in SystemInfo.ComputerName)
                {
                    machineSum += c;
                }
                foreach (char c in SystemInfo.BiosDate)
                {
                    machineSum += c;
                }
                foreach (char c in SystemInfo.ProcessorName)
                {
                    processorSum += c;
                }
                foreach (char c in SystemInfo.ProcessorSpeed)
                {
                    processorSum += c;
                }

                machineSum %= 1000;
                processorSum %= 1000;

                StringBuilder sb = new StringBuilder();
                sb.Append(GetNumber(machineSum, "000"));
                sb.Append(GetNumber(processorSum, "000"));

                _data = sb.ToString();
            }

            return (_data);
        }

        public override string Raw()
        {
            return (_data);
        }
        #endregion

        #region Private Methods
        private string GetNumber(int number, string format)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char digit in number.ToString(format))
            {
                sb.Append(GetCharAtRandomIndex(Numbers[digit - '0']));
            }

            return (sb.ToString());
        }
        #endregion

        #region Private Properties
        private string _data = string.Empty;
        private int[][] Numbers = new int[][]
        {
            new int[] { 28, 18 },
            new int[] { 31, 21 },
            new int[] { 24, 16 },
            new int[] { 25 },
            new int[] { 26 },
            new int[] { 27 },
            new int[] { 11, 14, 19 },
            new int[] { 29 },
            new int[] { 30 },
            new int[] { 12, 15, 17, 22 }
        };
        #endregion
    }
}
