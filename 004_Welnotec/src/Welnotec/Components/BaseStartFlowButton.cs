/*
 * Abstract generic content component that holds the settings of a button which starts a flow, for
 * a property editor to read through its classification, picker, visibility and WritableValue
 * attributes. FlowType, DataName and RunInSameWindow call OnPropertyChanged with their own name
 * when set, while FlowID and CloseExistingWindow are auto-properties that raise nothing.
 */
using System;
using System.Drawing.Design;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Welnotec.Editors.Attributes;

namespace Welnotec.Components
{
    public abstract class BaseStartFlowButton<T> : ContentBase<T>
    {
        private string dataName;
        private bool runInSameWindow;
        /// <summary>
        /// New instances start with RunSame until FlowType is set.
        /// </summary>
        private StartFlowType flowType = StartFlowType.RunSame;

        /// <summary>
        /// The picker offers only Flow elements, and the field's visibility is tied to FlowType
        /// being Pick.
        /// </summary>
        [PropertyClassification(1, "Select Flow", "Flow Data")]
        [ElementRegistrationPickerEditor(new ElementType[] { ElementType.Flow })]
        [PropertyHiddenByValue("FlowType", StartFlowType.Pick, false)]
        [WritableValue]
        public string FlowID { get; set; }

        [PropertyClassification(0, "Flow Type", "Flow Data")]
        [WritableValue]
        public StartFlowType FlowType
        {
            get => flowType;
            set
            {
                flowType = value;
                // "FlowType" is also named in the PropertyHiddenByValue attributes on FlowID and
                // DataName, so renaming this property means updating all three strings.
                OnPropertyChanged("FlowType");
            }
        }

        [PropertyClassification(1, "Data Name", "Data")]
        [PropertyHiddenByValue("FlowType", StartFlowType.GetFromData, false)]
        [WritableValue]
        public string DataName
        {
            get
            {
                return dataName;
            }

            set
            {
                dataName = value;
                OnPropertyChanged("DataName");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Reuse window", "Flow Data")]
        public bool RunInSameWindow
        {
            get
            {
                return runInSameWindow;
            }

            set
            {
                runInSameWindow = value;
                OnPropertyChanged("RunInSameWindow");
            }
        }

        /// <summary>
        /// Its visibility depends on RunInSameWindow, but setting this auto-property sends no
        /// change notification.
        /// </summary>
        [WritableValue]
        [PropertyClassification(2, "Close current window", "Flow Data")]
        [PropertyHiddenByValue("RunInSameWindow", true, true)]
        public bool CloseExistingWindow { get; set; }
    }
}
