/*
 * Canvas-based wizard panel whose children carry left and top positions, together with visual
 * settings for the panel border, curve radius and extent, the inside-curve and auto-margin flags
 * and the wizard's position. Read loads these settings after the canvas's own data, and the child
 * overrides add each child's coordinates under its prefix. BeforeRead and ReadComplete wrap the
 * canvas's own calls so that, while subscribed, each child read by ReadChildInfo is also added to
 * Children. The settings are exposed as hidden properties over their backing fields.
 */
using System.Collections.Generic;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using System;
using System.Linq;
using TorveNor.Design.Properties;
using System.Windows;
using Welnotec.Designers.Forms.Containers;

namespace Welnotec.Designers.Forms.Containers
{
    public class SilverWizardPanel
        : SilverCanvas, IBeforeRead, IReadComplete, IFormContainer
    {
        private double radius;
        private double radiusExtent;
        private bool insideCurve;
        private bool autoAdjustMargins;

        private Thickness wizardPanelBorder;
        private WizardPosition wizardPosition;

        List<SilverWizardChildInfo> children;

        public SilverWizardPanel()
        {
            this.Children = new List<SilverWizardChildInfo>();
        }

        /// <summary>
        /// Clears the list and subscribes so children read by the base are collected with their
        /// positions, here and in the canvas's list that the inherited Export prints.
        /// </summary>
        public void BeforeRead()
        {
            base.BeforeRead();
            this.Children.Clear();
            this.ChildRead += this.OnChildRead;
        }

        /// <summary>
        /// Children are appended in the order ReadChildInfo raises them.
        /// </summary>
        private void OnChildRead( SilverWizardChildInfo obj )
        {
            this.Children.Add( obj );
        }

        public void ReadComplete()
        {
            base.ReadComplete();
            this.ChildRead -= this.OnChildRead;
        }

        public List<SilverWizardChildInfo> Children
        {
            get { return this.children; }
            private set { this.children = value; }
        }

        /// <summary>
        /// A new array copy of the wizard children is built on each access.
        /// </summary>
        protected override SilverContainerChildInfo[] ChildrenInfo => this.Children.ToArray();

        IFormComponent[] IFormContainer.Children
        {
            get
            {
                return this.Children
                    .Select( x => x.Child )
                    .OfType<IFormComponent>()
                    .ToArray();
            }
        }

        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);

            // These settings are read on every Read call, independent of the BeforeRead
            // subscription.
            this.wizardPanelBorder = stream.GetValue<Thickness>("PanelBorder");
            this.radius = stream.GetValue<double>("Radius");
            this.radiusExtent = stream.GetValue<double>("Extent");
            this.insideCurve = stream.GetValue<bool>("InsideCurve");
            this.autoAdjustMargins = stream.GetValue<bool>("AutoAdjustMargins");

            // A WizardPosition that cannot be read falls back to Right instead of failing the
            // whole read.
            try
            {
                this.wizardPosition = stream.GetValue<WizardPosition>("WizardPosition");
            }
            catch (Exception)
            {
                this.wizardPosition = WizardPosition.Right;
            }
        }

        [PropertyHidden]
        public double WizardBorderWidth
        {
            get
            {
                // Assignments are discarded; the value always comes from the inherited
                // BorderWidth.
                return this.BorderWidth;
            }
            set
            {
            }
        }

        [PropertyHidden]
        public double WizardDesignerCornerRadius
        {
            get
            {
                // Assignments are discarded; the value always comes from the inherited
                // DesignerCornerRadius.
                return this.DesignerCornerRadius;
            }
            set
            {
            }
        }

        [PropertyHidden]
        public Thickness WizardPanelBorder
        {
            get
            {
                return this.wizardPanelBorder;
            }
            set
            {
                this.wizardPanelBorder = value;
            }
        }

        [PropertyHidden]
        public double WizardRadius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }

        [PropertyHidden]
        public double WizardExtent
        {
            get
            {
                return this.radiusExtent;
            }
            set
            {
                this.radiusExtent = value;
            }
        }

        /// <summary>
        /// Unlike the other hidden settings in this class, this one carries WritableValue.
        /// </summary>
        [WritableValue]
        [PropertyHidden]
        public WizardPosition WizardPosition
        {
            get
            {
                return this.wizardPosition;
            }
            set
            {
                this.wizardPosition = value;
            }
        }

        [PropertyHidden]
        public bool WizardInsideCurve
        {
            get
            {
                return this.insideCurve;
            }
            set
            {
                this.insideCurve = value;
            }
        }

        [PropertyHidden]
        public bool WizardAutoAdjustMargins
        {
            get
            {
                return this.autoAdjustMargins;
            }
            set
            {
                this.autoAdjustMargins = value;
            }
        }

        protected override void SaveChildInfo(WriteStream stream, SilverContainerChildInfo child, string prefix)
        {
            base.SaveChildInfo(stream, child, prefix);

            var wChild = child as SilverWizardChildInfo;
            // Child info of any other type gets only the base entries, with no coordinates.
            if( wChild == null )
                return;

            // With prefix p the position goes under "p_left" and "p_top", the keys ReadChildInfo
            // reads back.
            stream.Add( string.Format( "{0}_left", prefix ), wChild.Left );
            stream.Add( string.Format( "{0}_top", prefix ), wChild.Top );
        }

        private event Action<SilverWizardChildInfo> ChildRead;

        protected override void ReadChildInfo(ReadStream stream, object child, string prefix)
        {
            base.ReadChildInfo(stream, child, prefix);

            // Coordinates are read for every child, before the subscription check, so the info
            // object is built even when nothing collects it.
            var left = stream.GetValue<double>( string.Format( "{0}_left", prefix ) );
            var top = stream.GetValue<double>( string.Format( "{0}_top", prefix ) );

            var info = new SilverWizardChildInfo(child, left, top);

            // Only while BeforeRead's subscription is active does the child reach Children.
            if (this.ChildRead != null)
                this.ChildRead(info);
        }
    }
}
