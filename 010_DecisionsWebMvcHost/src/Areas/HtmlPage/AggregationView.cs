/*
 * Builds a label and a display string for an aggregated report value from a sub-calculation field
 * definition. The label is the field's output name, and the value is either a count phrased as
 * items or the aggregated value run through the field's format string.
 */
using TorveNor.Design.Report.SubcalcFields;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using System;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    public class AggregationView
    {

        public AggregationView( SubCalcFieldDefinition subTotal, AggregatedDataItem adi ) : this( subTotal, adi, false ) { }
        public AggregationView( SubCalcFieldDefinition subTotal, AggregatedDataItem adi, bool useCount )
        {
            if ( subTotal != null )
                Label = subTotal.OutputName;

            if ( adi != null )
            {
                if ( useCount )
                {
                    // A null aggregated value counts as 0, and a count of 0 or less leaves Value
                    // null; a count of 1 gives "1 item" and 3 gives "3 items".
                    Decimal value = Convert.ToDecimal( adi.Value ?? 0 );
                    if ( value > 0 )
                        Value = value == 1 ? string.Format( "{0:F0} item", value ) : string.Format( "{0:F0} items", value );
                }
                else
                {
                    // A null subTotal falls back to general format.
                    Value = string.Format( subTotal?.Format ?? "{0:G}", adi.Value );
                }
            }
        }
        public AggregationView( SubCalcFieldDefinition subTotal, object value )
        {
            // With a null subTotal, both Label and Value stay null.
            if ( subTotal != null )
            {
                Label = subTotal.OutputName;
                Value = string.Format( subTotal.Format ?? "{0:G}", value );
            }
        }


        public string Label { get; private set; }
        public string Value { get; private set; }
    }
}  
