/*
 * Reopens the action menu for the entity already chosen. It requires a login, a current folder and
 * a current entity. It then builds a display item from `Global.CurrentEntity` and hands it to
 * `ListCommand`'s entity `Pick`, which fetches and lists that entity's View and Edit actions.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.UI;
using Decisions.CLI.Host.Utilities;

using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.Data.ORMapper;

namespace Decisions.CLI.Host.Actions.Native
{
    class SelectedCommand : ICommand
    {
        
        #region ICommand Members

        public string Name
        {
            get { return "selected"; }
        }

        public string GetUsage()
        {
            return "selected";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            // These checks match those in `ListCommand.Pick`, so a missing piece is reported here
            // first, with this command's wording.
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

            if (Global.CurrentFolder == null)
                throw new Exception("no folder has been selected.");

            if( Global.CurrentEntity == null )
                throw new Exception("no entity has been selected.");

            // A new `ListCommand` is enough here because its entity pick works from `Global` state
            // and the item passed in.
            var pick = new ListCommand();
            pick.Pick(new DisplayItem<EntityHeaderData>(Global.CurrentEntity, Global.CurrentEntity.EntityName), input, output); 
             
        }
        #endregion

    }
}
