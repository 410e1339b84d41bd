/*
 * Holds the designer settings that tell an entity viewer component which entity to show. The
 * entity type and the entity ID are each given either as a fixed value (EntityTypeName, EntityID)
 * or as a data name (EntityTypeDataName, EntityIdDataName). StaticEntityType and StaticEntityID
 * choose between them, and the two properties of each pair carry opposite PropertyHiddenByValue
 * settings on the same flag. Every setter stores its value and raises a change notification named
 * after the property. No setter checks the flags or keeps the pairs consistent.
 */
using System;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Flow.CoreSteps;
using TorveNor;
using TorveNor.Data.ORMapper.Expressions;
using TorveNor.Design.Properties;
using TorveNor.Design.Flow;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components
{
    public class SilverEntityViewer : ContentBase<Object>
    {
        string entityTypeDataName;
        string entityIdDataName;
        string entityID;
        string entityTypeName;
        /// <summary>
        /// Both flags start false, the state in which the data-name property of each pair is the
        /// one whose hide setting differs from the fixed value's.
        /// </summary>
        bool staticEntityType;
        bool staticEntityID;

        [WritableValue]
        [PropertyClassification(0, "Static Entity Type", new string[] { "Data" })]
        public bool StaticEntityType
        {
            get
            {
                return this.staticEntityType;
            }
            set
            {
                // Turning the flag on or off leaves both the fixed type name and the type data
                // name stored as they were.
                this.staticEntityType = value;
                OnPropertyChanged("StaticEntityType");
            }
        }

        [WritableValue]
        [PropertyClassification(3, "Static Entity ID", new string[] { "Data" })]
        public bool StaticEntityID
        {
            get
            {
                return this.staticEntityID;
            }
            set
            {
                // As with the type flag, switching it does not clear EntityID or EntityIdDataName.
                this.staticEntityID = value;
                OnPropertyChanged("StaticEntityID");
            }
        }

        [PropertyHiddenByValue("StaticEntityType", true, true)]
        [WritableValue]
        [PropertyClassification(2, "Entity Type Data Name", new string[] { "Data" })]
        public string EntityTypeDataName
        {
            get
            {
                return this.entityTypeDataName;
            }
            set
            {
                this.entityTypeDataName = value;
                OnPropertyChanged("EntityTypeDataName");
            }
        }

        [PropertyHiddenByValue("StaticEntityID", true, true)]
        [PropertyClassification(5, "Entity ID Data Name", new string[] { "Data" })]
        [WritableValue]
        public string EntityIdDataName
        {
            get
            {
                return this.entityIdDataName;
            }
            set
            {
                this.entityIdDataName = value;
                OnPropertyChanged("EntityIdDataName");
            }
        }

        [PropertyHiddenByValue("StaticEntityType", true, false)]
        [PropertyClassification(1, "Entity Type Name", new string[] { "Data" })]
        [WritableValue]
        [TypePickerEditor(TypeCategory.Entity)]
        public string EntityTypeName
        {
            get
            {
                return entityTypeName;
            }
            set
            {
                // The name is stored whatever StaticEntityType holds, so a fixed type name can sit
                // alongside a data name.
                this.entityTypeName = value;
                OnPropertyChanged("EntityTypeName");
            }
        }

        [WritableValue]
        [PropertyClassification(4, "Entity ID", new string[] { "Data" })]
        [PropertyHiddenByValue("StaticEntityID", true, false)]
        public string EntityID
        {
            get
            {
                return this.entityID;
            }
            set
            {
                // Stored as a string, with no parsing or check against the chosen entity type.
                this.entityID = value;
                OnPropertyChanged("EntityID");
            }
        }
    }
}
