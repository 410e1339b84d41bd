/*
 * Carries an entity picker's inputs as a data contract: a root folder id, arrays of element types
 * and entity type infos, and an editing context id. Because the class is marked DataContract, only
 * the four DataMember properties are serialized, under their property names. The backing fields
 * have no attribute and are reached only through plain get and set pass-throughs, which do no
 * checks.
 */
namespace Decisions.Web.Mvc.Host.Models.PropertyGrid
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class EntityPickerContentModel
    {
        
        private string RootFolderIdField;
        
        /// <summary>
        /// The array is kept by reference, not copied, so a caller who changes it after assignment
        /// changes what the getter and the serializer see.
        /// </summary>
        private TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType[] ElementTypesField;
        
        private TorveNor.ServiceLayer.Services.Folder.EntityTypeInfo[] EntityTypeInfosField;
        
        private string EditingContextIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RootFolderId
        {
            get
            {
                return this.RootFolderIdField;
            }
            set
            {
                this.RootFolderIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType[] ElementTypes
        {
            get
            {
                return this.ElementTypesField;
            }
            set
            {
                this.ElementTypesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TorveNor.ServiceLayer.Services.Folder.EntityTypeInfo[] EntityTypeInfos
        {
            get
            {
                return this.EntityTypeInfosField;
            }
            set
            {
                this.EntityTypeInfosField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EditingContextID
        {
            get
            {
                return this.EditingContextIDField;
            }
            set
            {
                this.EditingContextIDField = value;
            }
        }
    }
}
