/*
 * Holds a progress indicator's range and the data name it reads, with Min starting at 0 and Max at
 * 99. Every setter goes through the base ChangeProperty helper, passing its own property name.
 */
using System.Xml.Serialization;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Form.Rules;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{
	public sealed class SilverProgress : ContentBase<object>
	{
        private double minimum = 0;
		private double maximum = 99;
		private string dataName;

		[PropertyClassification(1,"Min",new string[]{"Data"})]
		[WritableValue()]
		public double Min	
		{			
			get
			{
				return minimum;
			}
			set
			{
				ChangeProperty(ref minimum, value, nameof(Min));
			}
		}
		
		[PropertyClassification(2, "Max", new string[] { "Data" })]
		[WritableValue()]
		public double Max	
		{
			get
			{
				return maximum;
			}
			set
			{
				ChangeProperty(ref maximum, value, nameof(Max));
			}
		}

		/// <summary>
		/// DataName carries an EmptyStringRule and shares display order 1 with Min.
		/// </summary>
		[PropertyClassification(1, "Data Name", new string[] { "Data" })]
		[WritableValue()]
        [EmptyStringRule()]

		public string DataName 
		{
			get 
			{
				return dataName; 
			}
			set 
			{ 
				ChangeProperty(ref dataName, value, nameof(DataName));
			}
		}

	}
}
