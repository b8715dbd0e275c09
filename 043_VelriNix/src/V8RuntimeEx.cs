/*
 * Creates one shared V8Runtime the first time Value is read. If construction throws, Value returns
 * null and the next read tries again, because the field stays null.
 */
using Microsoft.ClearScript.V8;

namespace VelriNix
{
    public static class V8RuntimeEx
    {
        public static V8Runtime m_runtime = null;

        public static V8Runtime Value
        {
            get
            {
                if (m_runtime == null)
                    m_runtime = createRuntime();

                return m_runtime;
            }
        }

        static V8Runtime createRuntime()
        {
            try
            {
                return new V8Runtime();
            }
            catch
            {
                return null;
            }
        }
    }
}
