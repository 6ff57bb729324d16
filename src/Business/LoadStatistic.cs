/*
 * Immutable pair of a description and a numeric value reported within load progress.
 */
namespace MControls.Business{
    public struct LoadStatistic{
        public string Description{ get; }
        public double Value { get; }

        public LoadStatistic(string description, double value){
            Description = description;
            Value = value;
        }
    }
}
