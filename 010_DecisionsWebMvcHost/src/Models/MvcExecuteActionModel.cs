/*
 * Resolves an action by its unique name and, if it can, an entity by id, both through the folder
 * service, so a view can run that action. A missing action throws. Any failure to load the entity
 * is swallowed, leaving the model usable with no entity, and the entity-based properties then
 * return null.
 */
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.Web.Security;
using System;

namespace Decisions.Web.Mvc.Host.Models
{
    public class MvcExecuteActionModel
    {
        private BaseActionType action;
        private EntityHeaderData entity;

        /// <summary>
        /// Leaves both fields null, so reading ActionUniqueName then throws.
        /// </summary>
        public MvcExecuteActionModel()
        { }

        public MvcExecuteActionModel(string actionUniqueName, string entityId)
        {
            FolderServiceClient client = new FolderServiceClient();
            action = client.GetActionByUniqueName(UserContextHolder.GetCurrentUserContext(), actionUniqueName);
            if (action == null)
                throw new Exception(string.Format("Action not found by unique name: {0}", actionUniqueName));

            // The empty catch takes both the not-found exception thrown below and any error from
            // GetEntityByID itself, so a bad or empty id still yields a model.
            try
            {
                entity = client.GetEntityByID(UserContextHolder.GetCurrentUserContext(), entityId);
                if (entity == null)
                    throw new Exception(string.Format("Entity not found by Id: {0}", entityId));
            }
            //Allow New Entity creation
            catch (Exception)
            { }
        }

        public BaseActionType BaseActionType { get { return this.action; } }
        public EntityHeaderData EntityHeader { get { return this.entity; } }

        public string EntityId { get { return this.EntityHeader != null ? this.EntityHeader.Id : null; } }
        public string ActionUniqueName { get { return this.BaseActionType.ActionUniqueName; } }
        public string EntityTypeName { get { return this.EntityHeader != null ? this.EntityHeader.TypeName : null; } }
    }
}
