// Stand-in for LiveCharts' Charting: the mapper registered for each value type.
using System;
using System.Collections.Generic;

namespace LiveCharts
{
    public static class Charting
    {
        private static readonly Dictionary<Type, object> Configurations = new Dictionary<Type, object>();

        public static void For<T>(object config)
        {
            lock (Configurations)
                Configurations[typeof(T)] = config;
        }
    }
}
