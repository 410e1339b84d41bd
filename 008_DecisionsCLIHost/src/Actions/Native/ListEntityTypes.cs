/*
 * Builds a pick list of the distinct entity types found in the current folder, headed by an
 * "(All)" entry. The chosen type name is stored in `Global.CurrentEntityTypeFilter`, which `list`
 * then uses to filter entities. Choosing "(All)" stores null, which `list` treats as no filter.
 */
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using TorveNor.Data.ORMapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Decisions.CLI.Host.Actions.Native
{
    class ListEntityTypes : ICommand, IPick<String>
    {
        /// <summary>
        /// This display text is paired with a null value, so picking it clears the type filter.
        /// </summary>
        private const String ALL_ENTITY_TYPES = "(All)";

        #region ICommand Members

        public string Name
        {
            get { return "listentitytypes"; }
        }

        public string GetUsage()
        {
            return "listentitytypes";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

            if (Global.CurrentFolder == null)
                throw new Exception("no folder has been selected.");

            var list = new List<DisplayItem<String>>();
            // The "(All)" entry is added first, so it always heads the list.
            list.Add( new DisplayItem<string>(null, ALL_ENTITY_TYPES) );

            // Types are deduplicated by full `TypeName`, while the list shows `ShortTypeName`. For
            // example, three entities of two types produce three items in total, counting "(All)".
            var seenTypeNames = new HashSet<String>();
            foreach (var entityheader in ApiHelper.FolderService.GetAllEntities(Global.UserContext, Global.CurrentFolder.FolderID))
            {
                if (!seenTypeNames.Contains(entityheader.TypeName))
                {
                    seenTypeNames.Add(entityheader.TypeName);
                    list.Add(new DisplayItem<String>(entityheader.TypeName, entityheader.ShortTypeName));
                }
            }

            output.WriteLine("Entity Types in [{0}]", Global.CurrentFolder.EntityName);
            output.WriteLine();

            UIHelper.PickFromList(list.ToArray(), this, "Type in the letter of the entity that you want to select.  Hit enter to exit selection", "pick entity type", input, output);
        }

        #endregion

        #region IPick<String> Members

        public void Pick(DisplayItem<string> item, TextReader input, TextWriter output)
        {
            // A null item leaves the current filter unchanged. Either way, the prompt is reset
            // below.
            if (item != null)
            {
                Global.CurrentEntityTypeFilter = item.Value;
                output.WriteLine("current entity type : [{0}]", item.Text );
            }

            UIHelper.ResetCommandLine();
        } 

        #endregion
    }
}
