/*
 * Samples total processor time across all CPUs through the Windows performance counter and
 * averages a few readings, spaced by sleeps, into one percentage. A lazily created shared instance
 * backs the static CurrentAverage, which WarmStart polls. The first use blocks while the counter
 * is primed, and every average blocks for the whole sampling period.
 */
using System.Diagnostics;
using System.Threading;

namespace Sage.Zenvato.ObnoNia
{
    internal class CPUUsage
    {
        private const int DEFAULT_SAMPLING_INTERVAL = 1000;
        private const int DEFAULT_SAMPLING_SIZE = 3;

        private PerformanceCounter  m_counter;
        private static CPUUsage     m_instance;
        private int                 m_samplingInterval;
        private int                 m_samplingSize;

        internal CPUUsage()
        {
            m_counter               = new PerformanceCounter();
            m_counter.CategoryName  = "Processor";
            m_counter.CounterName   = "% Processor Time";
            m_counter.InstanceName  = "_Total";

            // A rate counter's first NextValue has no earlier reading to compare against and
            // returns 0. Two throwaway reads, each followed by a sleep, make later reads reflect
            // real load; with the default interval this costs about 2 seconds.
            for(int ix=0; ix<2; ++ix)
            {
                m_counter.NextValue();
                if (SamplingInterval > 0)
                {
                    // Reads the field directly, relying on the property check just above having
                    // replaced a 0 with the 1000 ms default.
                    Thread.Sleep(m_samplingInterval);
                }
            }
        }

        internal float[] GetSamples(int total)
        {
            return GetSamples(total, SamplingInterval);
        }

        internal float[] GetSamples(int total,int interval)
        {
            float[] retVal = new float[total];
            for(int ix=0;ix<total;ix++)
            {
                float f      = m_counter.NextValue();
                retVal[ix]   = f;
                if(interval > 0)
                {
                    Thread.Sleep(interval);
                }
            }
            return retVal;
        }

        internal float GetCurrentAverage()
        {
            return GetCurrentAverage(SamplingSize);
        }

        internal float GetCurrentAverage(int sampleSize)
        {
            if(sampleSize == 0)
            {
                return 0;
            }
            float[] sample      = GetSamples(sampleSize);
            float   retVal      = 0.0f;
            for(int ix=0;ix<sampleSize;ix++)
            {
                retVal += sample[ix];
            }
            // Example: readings 10, 20 and 30 give 60 / 3 = 20. With the defaults of 3 samples and
            // 1000 ms, each call takes about 3 seconds, because a sleep follows every sample, the
            // last one included.
            return retVal/sampleSize;
        }


        static internal float CurrentAverage
        {
            get { return CPUUsage.Instance.GetCurrentAverage(); }
        }

        static internal CPUUsage Instance
        {
            get
            {
                if(m_instance == null)
                {
                    m_instance = new CPUUsage();
                }
                return m_instance;
            }
        }

        internal int SamplingInterval
        {
            get
            {
                if(m_samplingInterval == 0)
                {
                    m_samplingInterval = DEFAULT_SAMPLING_INTERVAL;
                }
                return m_samplingInterval;
            }
            set { m_samplingInterval = value; }
        }

        internal int SamplingSize
        {
            get
            {
                if(m_samplingSize == 0)
                {
                    m_samplingSize = DEFAULT_SAMPLING_SIZE;
                }
                return m_samplingSize;
            }
            set { m_samplingSize = value; }
        }
    }
}
