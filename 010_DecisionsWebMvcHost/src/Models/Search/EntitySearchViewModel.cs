/*
 * Binds the fields of an entity search form; its DataAnnotations attributes choose editor
 * templates, labels and a placeholder, and do no validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Decisions.Web.Mvc.Host.Models.Search
{
    public class EntitySearchViewModel
    {
        [UIHint("Search")]
        public string TextToSearch { get; set; }

        /// <summary>
        /// The custom data type name selects an editor template by this exact spelling, so changing
        /// it detaches the property from any template of that name.
        /// </summary>
        [DataType("CommaSeperatedStringArray")]
        [Display(Prompt = "[type here to search by tags]")]
        public string[] Tags { get; set; }

        [Display(Name = "Search Descriptions")]
        public bool SearchDescription { get; set; }
        
        public string[] EntityType { get; set; }

        [Display(Name = "Exclude Hidden")]
        public bool ExcludeHidden { get; set; }

        [Display(Name = "Created by Me")]
        public bool CreatedByMe { get; set; }

        [Display(Name = "Last Updated By Me")]
        public bool LastUpdatedByMe { get; set; }

        [Display(Name = "Older Than")]
        [DataType(DataType.DateTime)]
        public System.DateTime? OlderThan { get; set; }

        [Display(Name = "Newer Than")]
        [DataType(DataType.DateTime)]
        public System.DateTime? NewerThan { get; set; }

        /// <summary>
        /// Despite its name, this holds a date and time, not a day count, and is labeled Updated
        /// After; NotUpdatedWithinDays works the same way.
        /// </summary>
        [Display(Name = "Updated After")]
        [DataType(DataType.DateTime)]
        public System.DateTime? UpdatedWithinDays { get; set; }

        [Display(Name = "Not Updated After")]
        [DataType(DataType.DateTime)]
        public System.DateTime? NotUpdatedWithinDays { get; set; }
    }
}
