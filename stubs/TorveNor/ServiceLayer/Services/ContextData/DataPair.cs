// Stand-in for the platform's named value: not the maker's code.
using System;
namespace TorveNor.ServiceLayer.Services.ContextData
{
    public partial class DataPair
    {
        public DataPair() { }

        public DataPair(string name, object outputValue)
        {
            Name = name;
            OutputValue = outputValue;
        }

        public string Name { get; set; }
        public object OutputValue { get; set; }
        /// <summary>The value types a pair carries as they are (the others are serialized).</summary>
        public static System.Type[] GetKnownTypes()
        {
            return new[] { typeof(string), typeof(bool), typeof(int), typeof(long), typeof(decimal), typeof(double), typeof(DateTime), typeof(TimeSpan), typeof(Guid),
                typeof(string[]), typeof(bool[]), typeof(int[]), typeof(long[]), typeof(decimal[]), typeof(double[]), typeof(DateTime[]), typeof(TimeSpan[]), typeof(Guid[]) };
        }
    }
}
