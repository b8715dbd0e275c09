/*
 * Holds one coded amount for box 12, a list type that collects them on W2USEmployee, and a
 * readable ToString.
 */
using System.Collections.Generic;

namespace Bratalin.NuForms.Payees.W2US
{
    public class Box12Item
    {
        public string Code { get; set; }
        public decimal Value { get; set; }

        public override string ToString()
        {
            return string.Format("Code = {0}, Value = {1}", Code, Value);
        }
    }

    public class Box12Items : List<Box12Item>
    {
    }
}
