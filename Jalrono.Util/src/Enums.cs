/*
 * Enums for choosing a measurement system, named via Description, and a log header style, labelled
 * by Display strings.
 */
using System;
using System.ComponentModel;
namespace Jalrono.Util {
    [Serializable]
    public enum eMeasurementType {

        [Description("Imperial")]
        Imperial,
        [Description("Metric")]
        Metric
    }
    public enum LogHeaderType {
        [Display( "None" )]
        None,
        [Display( "Short" )]
        Short,
        [Display( "Long" )]
        Long,
        [Display( "Long - Simple" )]
        LongSimple
    }
}
