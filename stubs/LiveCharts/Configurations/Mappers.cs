// Stand-in for LiveCharts' mappers: how an object of a value type gives its X and Y.
using System;

namespace LiveCharts.Configurations
{
    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>() => new CartesianMapper<T>();
    }

    public class CartesianMapper<T>
    {
        public Func<T, double> XGetter { get; private set; }

        public Func<T, double> YGetter { get; private set; }

        public CartesianMapper<T> X(Func<T, double> predicate)
        {
            XGetter = predicate;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, double> predicate)
        {
            YGetter = predicate;
            return this;
        }
    }
}
