/*
 * Abstract base for a two-panel split container whose children are tagged with panel index 1 or 2,
 * plus the first panel's initial percentage and whether to remember it. Save writes each panel
 * under indexed keys. Read restores the panels only while BeforeRead's subscription is active,
 * adding one child info per panel whose type and body load, and ReadComplete removes the
 * subscription.
 */
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using System.Collections.Generic;
using TorveNor.Design.ConfigurationStorage.Attributes;
using System;
using TorveNor.Design.Properties;
using TorveNor.Design.Forms;
using System.Linq;
using System.Windows;
using Welnotec.Designers.Forms.Containers;

namespace Welnotec.Designers.Forms.Containers
{
    [WritableAttribute]
    public abstract class SilverSplitPanelBase
        : SilverContainerBase, IBeforeRead, IReadComplete, IFormContainer, IWritable
    {
        List<SilverSplitPanelChildInfo> children;
        /// <summary>
        /// Holds 50 until the property is set or read from the stream.
        /// </summary>
        double initialPercent = 50;
        bool rememberPercent = false;
        /// <summary>
        /// Each selects the first child with that panel index, so extra entries with the same
        /// index, or with any other index, are not saved.
        /// </summary>
        SilverContainerChildInfo child1 => this.Children.FirstOrDefault(c => c.PanelIndex == 1);
        SilverContainerChildInfo child2 => this.Children.FirstOrDefault(c => c.PanelIndex == 2);

        public SilverSplitPanelBase()
        {
            this.Children = new List<SilverSplitPanelChildInfo>();
        }

        #region Child Management


        public List<SilverSplitPanelChildInfo> Children
        {
            get { return this.children; }
            private set { this.children = value; }
        }

        /// <summary>
        /// Clearing first keeps a second read from appending onto children left from an earlier
        /// load.
        /// </summary>
        public void BeforeRead()
        {
            this.Children.Clear();
            this.ChildRead += this.OnChildRead;
        }

        private void OnChildRead( SilverSplitPanelChildInfo obj )
        {
            this.Children.Add( obj );
        }

        public void ReadComplete()
        {
            this.ChildRead -= this.OnChildRead;
        }

        #endregion

        IFormComponent[] IFormContainer.Children
        {
            get
            {
                // Children whose object is not an IFormComponent are dropped, so this array can be
                // shorter than Children.
                return this.Children
                    .Select( x => x.Child )
                    .OfType<IFormComponent>()
                    .ToArray();
            }
        }

        #region Properties

        [WritableValue]
        [PropertyClassification( 10, "Percent of First Panel", new[] { "Split Container" } )]
        public double InitialPercent
        {
            get { return this.initialPercent; }
            set
            {
                this.ChangeProperty( ref this.initialPercent, value, new[] { "InitialPercent" } );
            }
        }

        [WritableValue]
        [PropertyClassification( 20, "Remember Percent", new[] { "Split Container" } )]
        public bool RememberPercent
        {
            get { return this.rememberPercent; }
            set
            {
                this.ChangeProperty( ref this.rememberPercent, value, new[] { "RememberPercent" } );
            }
        }

        #endregion

        #region Save / Read overrides

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            this.SavePanelContent(stream, this.child1, 1);
            this.SavePanelContent(stream, this.child2, 2);
        }

        private void SavePanelContent(WriteStream stream, SilverContainerChildInfo child, int panelIndex)
        {
            // For panelIndex 2 the keys are "child_2_type" and "child_2_body"; an empty type
            // string stands for an empty panel.
            if (child == null || child.Child == null)
                stream.Add(string.Format("child_{0}_type", panelIndex), string.Empty);
            else
            {
                stream.Add(string.Format("child_{0}_type", panelIndex), child.ChildType.AssemblyQualifiedName);
                stream.Add(string.Format("child_{0}_body", panelIndex), child.Child);
            }
        }

        private event Action<SilverSplitPanelChildInfo> ChildRead;

        public override void Read(ReadStream stream)
        {
            base.Read(stream);

            // Panels are only restored while subscribed via BeforeRead; otherwise Children is left
            // as it was.
            if( this.ChildRead == null )
                return;

            this.ReadPanelContent(stream, 1);
            // Panel 1 is read before panel 2, so when both load, Children holds them in that
            // order.
            this.ReadPanelContent(stream, 2);
        }

        private void ReadPanelContent(ReadStream stream, int panelIndex)
        {
            var childTypeName = stream.GetValue<string>(string.Format("child_{0}_type", panelIndex), string.Empty);

            // A blank type, an unresolved type or a null body simply skip the panel and add
            // nothing; if panel 1 fails, Children holds only panel 2.
            if (!string.IsNullOrEmpty( childTypeName ))
            {
                var childType = TorveNor.Utilities.TypeUtilities.FindTypeByFullName( childTypeName, true );
                if (childType != null)
                {
                    var child = stream.GetValue(string.Format("child_{0}_body", panelIndex), childType);

                    if (child != null)
                    {
                        this.ChildRead( new SilverSplitPanelChildInfo( panelIndex, child ) );
                    }
                }
            }
        }
        #endregion
    }
}
