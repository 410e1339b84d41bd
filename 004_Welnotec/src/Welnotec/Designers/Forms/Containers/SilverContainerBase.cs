/*
 * Base for designer containers: it holds the border, background and corner style settings, and it
 * saves and reloads a list of child items. Save writes a child count and then, for each child, its
 * assembly-qualified type name and its body under keys numbered from zero. Read walks the same
 * keys, resolves each type, and passes each object it reads to ReadChildInfo. Subclasses supply
 * the list through ChildrenInfo and can persist extra keys per child by overriding SaveChildInfo
 * and ReadChildInfo with the same prefix.
 */
using System;
using System.Linq;

namespace Welnotec.Designers.Forms.Containers
{
    public class SilverContainerBase : Decisions.Silverlight.UI.Forms.SilverFormComponentBase
    {
        [TorveNor.Design.Properties.PropertyClassification(2, "Transparent background", "Display", "Style")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public bool TransparentBackground
        {
            get { return this.isBackgroundColorTransparent;  }
            set { this.isBackgroundColorTransparent = value; this.OnPropertyChanged("TransparentBackground"); }
        }
        [TorveNor.Design.Properties.PropertyClassification(3, "Background color", "Display", "Style")]
        [TorveNor.Design.Properties.PropertyHiddenByValue("TransparentBackground", true, true)]
        [TorveNor.Design.Properties.PropertyEditor("Welnotec.Editors.ColorEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public Decisions.Silverlight.UI.Utilities.DesignerColor BackgroundDesignerColor
        {
            get { return this.backgroundDesignerColor; }
            set
            {
                this.backgroundDesignerColor = value;
                this.OnPropertyChanged("BackgroundDesignerColor");
            }
        }
        /// <summary>
        /// The border color is tied to BorderWidth through a hidden-by-value rule keyed on 0.0.
        /// </summary>
        [TorveNor.Design.Properties.PropertyClassification(1, "Border color", "Display", "Style")]
        [TorveNor.Design.Properties.PropertyHiddenByValue("BorderWidth",0.0,true)]
        [TorveNor.Design.Properties.PropertyEditor("Welnotec.Editors.ColorEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public virtual Decisions.Silverlight.UI.Utilities.DesignerColor BorderDesignerColor
        {
            get { return this.borderDesignerColor; }
            set { this.borderDesignerColor = value; this.OnPropertyChanged("BorderDesignerColor"); }
        }

       
        /// <summary>
        /// Shows one value for four corners. The getter returns their mean, so corners 2, 4, 6 and
        /// 8 read as 5. Setting 5 makes all four corners 5, which discards any difference between
        /// them. The CornerRadius event is raised twice: once by the CornerRadius setter and once
        /// here.
        /// </summary>
        [TorveNor.Design.Properties.PropertyClassification(0, "Corner radius", "Display", "Style")]
        public virtual double DesignerCornerRadius
        {
            get 
            {
               var a = this.CornerRadius;
               return (a.TopLeft + a.TopRight + a.BottomLeft + a.BottomRight)/4.0;
            }
            set
            {
                this.CornerRadius = new System.Windows.CornerRadius(value);
                this.OnPropertyChanged("CornerRadius");
            }
        }
        /// <summary>
        /// This is the value that is actually persisted; the single designer value above is derived
        /// from it.
        /// </summary>
        [TorveNor.Design.Properties.PropertyHidden]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        public virtual System.Windows.CornerRadius CornerRadius
        {
            get { return this.cornerRadius; }
            set
            {
                this.cornerRadius = value;
                this.OnPropertyChanged("CornerRadius");
            }
        }
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(0, "Border width", "Display", "Style")]
        public virtual double BorderWidth
        {
            get { return this.borderWidth;}
            set
            {
                // No event is raised for an unchanged width. NaN never equals itself, so assigning
                // NaN always stores it and raises the event.
                if (this.borderWidth == value) return;
                this.borderWidth = value;
                this.OnPropertyChanged("BorderWidth");
            }
        }
        /// <summary>
        /// used for internal save/reload; each container hands in its own child list
        /// </summary>
        [TorveNor.Design.Properties.PropertyHidden]
        protected virtual SilverContainerChildInfo[] ChildrenInfo
        {
            get => this.childrenInfo;
            set => this.childrenInfo = value;
        }


        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            base.Save(stream);
            // A null list saves as zero children. Null entries are dropped before numbering, so
            // the indexes stay contiguous: [a, null, b] saves as child_0 = a and child_1 = b with
            // a count of 2.
            var ch = (this.ChildrenInfo ?? new SilverContainerChildInfo[0]).Where(c => c != null).ToArray();
            stream.Add("children_count", ch.Length);
            for (var i = 0; i < ch.Length; i++)
            {
                /*
                1- save count in stream 
                2- save type name of each item
                3- save actual item
                */
                var pref = $"child_{i}";
                var child = ch[i];
                // The runtime type name is stored so that Read can rebuild the body as that exact
                // type.
                stream.Add($"{pref}__type", child.ChildType.AssemblyQualifiedName);
                stream.Add($"{pref}__body", child.Child);
                // Called after the type and body keys, with the same child_i prefix, so overrides
                // can add keys such as child_0__extra.
                this.SaveChildInfo(stream, child, pref);
            }
        }

        /// <summary> save any additional parts from child for deserialization</summary>
        protected virtual void SaveChildInfo(TorveNor.Design.ConfigurationStorage.WriteStream stream,
            SilverContainerChildInfo child, string prefix)
        {
        }
        /// <summary>
        /// Read does not assign ChildrenInfo; each object it reads reaches the subclass only
        /// through ReadChildInfo.
        /// </summary>
        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            var count = stream.GetValue<int>("children_count");
            for (var i = 0; i < count; i++)
            {
                var pref = $"child_{i}";
                string typeName = stream.GetValue<string>($"{pref}__type");//get type name
                object value = null;
                // An unresolved type name is logged as a warning and leaves value null, so that
                // child is skipped.
                Type childType = TorveNor.Utilities.TypeUtilities.FindTypeByFullName(typeName, true);
                if (childType != null)//find type
                    value = stream.GetValue($"{pref}__body", childType); //read actual object
                else
                    log.LogWarn(null, "Cannot find type '{0}'", typeName);

                // Skipping still advances i, so later children are read from their own prefixes
                // and are not shifted.
                if (value == null)//skip null - our case should never be null
                    continue;

                this.ReadChildInfo(stream, value,pref);    
            }
        }


        /// <summary>read any additional parts from child for deserialization</summary>
        protected virtual void ReadChildInfo(TorveNor.Design.ConfigurationStorage.ReadStream stream, object child, string prefix)
        {
            
        }

        private SilverContainerChildInfo[] childrenInfo;
        /// <summary>
        /// One logger is shared by all instances.
        /// </summary>
        private static TorveNor.Log log = new TorveNor.Log(typeof(SilverContainerBase));
        private bool isBackgroundColorTransparent;
        private Decisions.Silverlight.UI.Utilities.DesignerColor backgroundDesignerColor;
        private Decisions.Silverlight.UI.Utilities.DesignerColor borderDesignerColor;
        private System.Windows.CornerRadius cornerRadius;
        private double borderWidth;
    }
}
