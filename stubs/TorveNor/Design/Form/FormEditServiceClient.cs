// Stand-in for the platform's form-edit service client: not the maker's code. An editing context
// holds the object being edited, as a row of the "editcontexts" table of
// TorveNor.StandIn.PlatformStore ({Id, Value}). An editor registered over a context (the "editors"
// table of ContextProviderServiceClient) reaches it by the editor's id too.
using System;
using System.Linq;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.Design.Form
{
    public partial class EditContext
    {
        public string Id { get; set; }
        public DataPair Value { get; set; }
    }

    public partial class FormEditServiceClient
    {
        public string GetEditObjectContext(AbstractUserContext userContext, DataPair value)
        {
            lock (PlatformStore.Sync)
            {
                var context = new EditContext { Id = Guid.NewGuid().ToString(), Value = value };
                PlatformStore.Table<EditContext>("editcontexts").Add(context);
                PlatformStore.Save("editcontexts");
                return context.Id;
            }
        }

        public DataPair GetEditedObject(AbstractUserContext userContext, string contextId)
        {
            lock (PlatformStore.Sync)
            {
                var editor = PlatformStore.Table<TorveNor.Design.Properties.RegisteredEditor>("editors").FirstOrDefault(e => e.EditorId == contextId);
                if (editor != null)
                    contextId = editor.ContextId;
                EditContext context = PlatformStore.Table<EditContext>("editcontexts").FirstOrDefault(c => c.Id == contextId);
                return context == null ? null : context.Value;
            }
        }
    }
}
