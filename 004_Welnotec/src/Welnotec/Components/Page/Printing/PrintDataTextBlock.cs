/*
 * A print-template form component that chooses which template data to show. When printing, it
 * exports a placeholder of that data type, sized to the component's requested size.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;

namespace Welnotec.Components.Page.Printing
{
    [Writable]
    public class PrintDataTextBlock : SilverFormComponentBase, IPrintExport
	{

        #region DataType

        [PropertyClassification(10, "Data", new string[] { "Print Template Data" })]
        [WritableValue]
        public PrintPageTemplateDataType DataType
        {
            get { return dataType; }
            set 
            {
                if (dataType == value) return;
                dataType = value; 
                OnPropertyChanged("DataType");
            }
        }
		/// <summary>
		/// Defaults to Page; the setter skips equal values, so notification fires only on a real
		/// change.
		/// </summary>
		PrintPageTemplateDataType dataType = PrintPageTemplateDataType.Page;
        #endregion

        #region Implementation of IPrintExport

        public ExportElement Export( PrintExportContext context )
        {
            ExportTemplateData element = new ExportTemplateData()
            {
                ExportData = dataType,
				Height = ExportDimension.FromPixels((int)this.RequestedHeight),
				Width = ExportDimension.FromPixels((int)this.RequestedWidth),
            };

            return element;
        }
        #endregion
	}
}
