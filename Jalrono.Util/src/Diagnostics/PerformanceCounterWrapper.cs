/*
 * Publishes application metrics as Windows performance counters in one single-instance category.
 * Each public Increment or Set call first registers its counter name and type in the shared static
 * dictionary through AddCounter. A name not seen before causes the whole category to be deleted
 * and recreated from the registered entries. After that, IncrementBy or RawValue opens the counter
 * by its suffixed name and writes to it. The dictionary doubles as the lock object for
 * registration and creation, and the category name is resolved once and cached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Configuration;
using System.Reflection;
using System.Threading;

namespace Jalrono.Util.Diagnostics
{
    public class PerformanceCounterWrapper
    {
        #region Member Variables
        /// <summary>
        /// Maps the full counter name (base name plus type suffix) to its type. CreateCounters
        /// rebuilds the category from this list, and AddCounter, CreateCounters and
        /// CounterCreationDataCollection all lock on it.
        /// </summary>
        private static readonly Dictionary<string, PerformanceCounterType> m_counters = new Dictionary<string, PerformanceCounterType>();

        /// <summary>
        /// Cached category name, filled on the first CategoryName call and never reset.
        /// </summary>
        private static string m_categoryName;
        #endregion

        #region Public API
        /// <summary>
        /// Used to increment counters that calculate the average value for each operation.
        /// </summary>
        /// <param name="countername">Basename of counter to increment.</param>
        /// <param name="value">Value for this operation.</param>
        /// <example>
        /// For example you could use this formula to count the average size of doodle uploads from the client..
        /// PerformanceCounterWrapper.IncrementAverageCountPerOperation(@"DigiCapture Doodle Data Uploaded (Bytes)", xml.Length);
        /// </example>
        public static void IncrementAverageCountPerOperation(string countername, long value)
        {
            // Registers "name...AverageCount64", and the base counter
            // "name...AverageCount64...base" is created with it. The value goes into the numerator
            // and the base rises by one per operation: two uploads of 100 and 300 bytes add 400
            // and 2, so the average shown is 200.
            AddCounter(countername, countername, PerformanceCounterType.AverageCount64);
            IncrementBy(countername + Suffix(PerformanceCounterType.AverageCount64), value);
            Increment(countername + Suffix(PerformanceCounterType.AverageCount64) + BaseSuffix());
        }

        /// <summary>
        /// Used when you need to calculate the average amount of time an item takes. You can pass in the number of completed ops and the total time
        /// (which will be average/opsCompleted) in the AverageTimer32 counter.
        /// </summary>
        public static void IncrementAverageTimePerOperation(string countername, long opsCompleted, long startTimeTicks, long endTimeTicks)
        {
            // Only the size of the gap is used, so start 1000 and end 400 give 600 elapsed ticks,
            // the same as start 400 and end 1000.
            IncrementAverageTimePerOperation(
                countername, 
                opsCompleted, 
                System.Math.Abs(endTimeTicks - startTimeTicks));
        }
        
        /// <summary>
        /// Used when you need to calculate the average amount of time an item takes. You can pass in the number of completed ops and the total time
        /// (which will be average/opsCompleted) in the AverageTimer32 counter.
        /// </summary>
        public static void IncrementAverageTimePerOperation(string countername, long opsCompleted, long timeElapsedTicks)
        {
            AddCounter(countername, countername, PerformanceCounterType.AverageTimer32);
            // Elapsed ticks go to the timer and the count of completed operations to its base, so
            // the figure shown is time per operation: 600 ticks over 3 operations averages 200.
            IncrementBy(countername + Suffix(PerformanceCounterType.AverageTimer32), timeElapsedTicks);
            IncrementBy(countername + Suffix(PerformanceCounterType.AverageTimer32) + BaseSuffix(), opsCompleted);
        }

        public static void IncrementCountsPerSecond(string countername)
        {
            IncrementCountsPerSecond(countername, 1);
        }

        public static void IncrementCountsPerSecond(string countername, long value)
        {
            // Each call adds value to a rate counter; the per-second rate comes from how much the
            // counter grows between samples.
            AddCounter(countername, countername, PerformanceCounterType.RateOfCountsPerSecond64);
            IncrementBy(countername + Suffix(PerformanceCounterType.RateOfCountsPerSecond64), value);
        }

        /// <summary>
        /// Useful when you need to track a total number of something.
        /// </summary>
        public static void IncrementNumberOfItems(string countername, long value)
        {
            AddCounter(countername, countername, PerformanceCounterType.NumberOfItems32);
            // Adds to the current total; a negative value lowers it.
            IncrementBy(countername + Suffix(PerformanceCounterType.NumberOfItems32), value);
        }

        public static void SetNumberOfItems(string countername, long value)
        {
            AddCounter(countername, countername, PerformanceCounterType.NumberOfItems32);
            // Replaces the current total outright instead of adding to it.
            RawValue(countername + Suffix(PerformanceCounterType.NumberOfItems32), value);
        }

        public static void IncrementNumberOfItems(string countername)
        {
            IncrementNumberOfItems(countername, 1);
        }

		public static string ProgramName()
		{
			string sRet = null;
			// Yields the full name of the type declaring the entry point, or null when there is no
			// entry assembly, which lets CategoryName fall through to its last default.
			Assembly entryAsm = Assembly.GetEntryAssembly();
			if (null != entryAsm)
			{
				sRet = entryAsm.EntryPoint.ReflectedType.FullName;
			}
			return sRet;
		}
        
		public static string CategoryName()
		{
			if (m_categoryName == null)
			{
				// Order of preference is the PerfmonCategory app setting, then the entry type's
				// full name, then a fixed default. Because the result is cached, a changed setting
				// takes effect only in a new process.
				m_categoryName = ConfigurationManager.AppSettings["PerfmonCategory"] ?? ProgramName() ?? "DigiDrill";
			}
			return m_categoryName;
		}
        #endregion
        
        #region Private SPs
        private static string Delimiter()
        {
            // The same delimiter separates the base name from the type suffix and the type from
            // "base", so names registered here and names written to in IncrementBy must be built
            // the same way.
            return "...";
        }

        private static string BaseSuffix()
        {
            return Delimiter() + "base";
        }

        private static string Suffix(PerformanceCounterType t)
        {
            // Uses the enum member name, giving for example "...NumberOfItems32".
            return Delimiter() + Enum.GetName(typeof(PerformanceCounterType), t);
        }

        public static void AddCounter(string CounterName, string CounterDescription, PerformanceCounterType t)
        {
            // 1500 ticks is 0.15 ms; if the lock is not obtained in that time, the call returns
            // without registering the counter.
            if (Monitor.TryEnter(m_counters, TimeSpan.FromTicks(1500)))
            {
                try
                {
                    string s = CounterName + Suffix(t);
                    // A name already registered costs only this lookup; only a new name triggers
                    // the category rebuild.
                    if (!m_counters.ContainsKey(s))
                    {
                        // Added before CreateCounters so the rebuilt category includes it.
                        m_counters.Add(s, t);
                        // Runs while this thread still holds the lock; Monitor is reentrant, so
                        // the TryEnter calls inside CreateCounters and
                        // CounterCreationDataCollection succeed at once.
                        CreateCounters();
                    }
                }
                catch (Exception e)
                {
                    CRxErrorLogger.Error(e);
                }
                finally
                {
                    Monitor.Exit(m_counters);
                }
            }
        }

        public static void CreateCounters()
        {
            // When called on its own, the same 0.15 ms limit applies and nothing is rebuilt if it
            // passes.
            if (Monitor.TryEnter(m_counters, TimeSpan.FromTicks(1500)))
            {
                try
                {
                    // The category API offers no way to add a counter to an existing category, so
                    // the category is deleted and created again with every registered counter, and
                    // values held by the old counters are lost.
                    if (PerformanceCounterCategory.Exists(CategoryName()))
                    {
                        PerformanceCounterCategory.Delete(CategoryName());
                    }

                    CounterCreationDataCollection cd = CounterCreationDataCollection();

                    // The category name also serves as its help text; SingleInstance means
                    // counters are opened without an instance name, as IncrementBy and RawValue
                    // do.
                    PerformanceCounterCategory.Create(
                        CategoryName(),
                        CategoryName(),
                        PerformanceCounterCategoryType.SingleInstance,
                        cd);
                }
                catch (Exception e)
                {
                    CRxErrorLogger.Error(e);
                }
                finally
                {
                    Monitor.Exit(m_counters);
                }
            }

        }

        /// <summary>
        /// Counter types computed as a ratio get a second entry of the matching base type, named
        /// with the "...base" suffix. Windows requires a base counter to come directly after the
        /// counter it belongs to, which returning both in one array keeps.
        /// </summary>
        private static CounterCreationData[] CreateCounterCreationDatas(string CounterName, string CounterDescription, PerformanceCounterType t)
        {
            switch (t)
            {
                case PerformanceCounterType.AverageTimer32:
                case PerformanceCounterType.AverageCount64:
                    return new[] {
                        new CounterCreationData(CounterName, CounterDescription, t),
                        new CounterCreationData(CounterName + BaseSuffix(), CounterDescription, PerformanceCounterType.AverageBase)
                    };
                case PerformanceCounterType.CounterMultiTimer:
                case PerformanceCounterType.CounterMultiTimerInverse:
                case PerformanceCounterType.CounterMultiTimer100Ns:
                case PerformanceCounterType.CounterMultiTimer100NsInverse:
                    return new[] {
                        new CounterCreationData(CounterName, CounterDescription, t),
                        new CounterCreationData(CounterName + BaseSuffix(), CounterDescription, PerformanceCounterType.CounterMultiBase)
                    };
                case PerformanceCounterType.RawFraction:
                    return new[] {
                        new CounterCreationData(CounterName, CounterDescription, t),
                        new CounterCreationData(CounterName + BaseSuffix(), CounterDescription, PerformanceCounterType.RawBase)
                    };
                // Types such as RateOfCountsPerSecond64 and NumberOfItems32 need no base.
                default:
                    return new[] {
                        new CounterCreationData(CounterName, CounterDescription, t)
                    };
            }
        }

        private static CounterCreationDataCollection CounterCreationDataCollection()
        {
            var ret = new CounterCreationDataCollection();

            // 250 ticks is 25 µs; if the lock is not obtained, the collection is returned empty.
            if (Monitor.TryEnter(m_counters, TimeSpan.FromTicks(250)))
            {
                try
                {
                    foreach (string s in m_counters.Keys)
                    {
                        // Each key is used as both the counter name and its help text.
                        ret.AddRange(CreateCounterCreationDatas(s, s, m_counters[s]));
                    }
                }
                catch (Exception e)
                {
                    CRxErrorLogger.Error(e);
                }
                finally
                {
                    Monitor.Exit(m_counters);
                }
            }
            return ret;
        }

        private static void IncrementBy(string fullcountername, long value)
        {
            try
            {
                // A writable counter is opened, written once and disposed on every call.
                using (var c = new PerformanceCounter(CategoryName(), fullcountername, false))
                {
                    c.IncrementBy(value);
                }
            }
            catch (InvalidOperationException ie)
            {
                // A match on this exact message is logged as a write to a counter that does not
                // exist yet; other InvalidOperationExceptions are logged whole.
                if (ie.Message == "The requested Performance Counter is not a custom counter, it has to be initialized as ReadOnly.")
                {
                    CRxErrorLogger.Error(@"Tried to write to PerfCounter {0} before it was created.", fullcountername);
                }
                else
                {
                    CRxErrorLogger.Error(ie);
                }
            }
            catch (Exception e)
            {
                // Any other failure is logged and swallowed, so counter writes never throw to the
                // caller.
                CRxErrorLogger.Error(e);
            }
        }

        private static void Increment(string fullcountername)
        {
            IncrementBy(fullcountername, 1);
        }

        private static void RawValue(string fullcountername, long value)
        {
            try
            {
                using (var c = new PerformanceCounter(CategoryName(), fullcountername, false))
                {
                    // Sets the value directly; failures are handled the same way as in
                    // IncrementBy.
                    c.RawValue = value;
                }
            }
            catch (InvalidOperationException ie)
            {
                if (ie.Message == "The requested Performance Counter is not a custom counter, it has to be initialized as ReadOnly.")
                {
                    CRxErrorLogger.Error(@"Tried to write to PerfCounter {0} before it was created.", fullcountername);
                }
                else
                {
                    CRxErrorLogger.Error(ie);
                }
            }
            catch (Exception e)
            {
                CRxErrorLogger.Error(e);
            }
        }
        #endregion
    }
}
