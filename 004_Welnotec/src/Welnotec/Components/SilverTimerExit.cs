/*
 * Configures an auto-exit timer with a duration, a flag for counting from user inactivity, a
 * display mode and an outcome name. OutcomePathName reads and writes the inherited ComponentName
 * under an outcome-path validation attribute. Each other setter stores its value and raises its
 * own change notification.
 */
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverTimerExit : ContentBase<object>
    {
        private AutoExitDisplayMode displayMode;
        /// <summary>
        /// Starts at TimeSpan.Zero until set.
        /// </summary>
        private TimeSpan time;
        private bool afterInactive;

        [WritableValue]
        [PropertyClassification(4, "DisplayMode", new string[] { "Common" })]
        public AutoExitDisplayMode DisplayMode
        {
            get
            {
                // A stored None reads back as Invisible, so callers never get None from this
                // getter; the field itself still holds None.
                if (this.displayMode == AutoExitDisplayMode.None) return AutoExitDisplayMode.Invisible; else return this.displayMode;
            }
            set
            {
                this.displayMode = value;
                this.OnPropertyChanged("DisplayMode");
            }
        }

        [PropertyClassification(2, "Exit After", new string[] { "Data" })]
        [WritableValue]
        public TimeSpan Time
        {
            get { return this.time; }
            set
            {
                this.time = value;
                this.OnPropertyChanged("Time");
            }
        }

        [WritableValue]
        [PropertyClassification(3, "Time Starts On User Inactivity", new string[] { "Data" })]
        public bool AfterInActive
        {
            get { return this.afterInactive; }
            set
            {
                this.afterInactive = value;
                this.OnPropertyChanged("AfterInActive");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Outcome Name", new string[] { "Data" })]
        [Decisions.Silverlight.UI.Forms.OutcomePathNameValidation]
        public string OutcomePathName
        {
            get { return this.ComponentName; }
            set
            {
                this.ComponentName = value;
            }
        }
    }
}
