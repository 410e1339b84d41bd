/*
 * Wraps at most one child part and persists it as a type name plus a body. The child is only
 * restored between BeforeRead and ReadComplete: BeforeRead clears Child and subscribes the private
 * ChildRead handler, Read raises ChildRead with the rebuilt child or with null, and ReadComplete
 * unsubscribes. Form traversal sees the child as a one-item array, and print export is handed to
 * the child when it supports it.
 */
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Forms;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;
using TorveNor.Utilities;
using System;
using Welnotec.Designers.Forms.Containers;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverPartContainer
        : SilverPart, IBeforeRead, IReadComplete, IFormContainer, IPrintExport
    {
        public SilverPartContainer()
        {
            this.Child = null;
        }

        public void BeforeRead()
        {
            this.Child = null;
            this.ChildRead += this.OnChildRead;
        }

        private void OnChildRead( SilverPartContainerChildInfo obj )
        {
            this.Child = obj;
        }

        public void ReadComplete()
        {
            this.ChildRead -= this.OnChildRead;
        }

        /// <summary>
        /// The array has one item only when the wrapped object is an IFormComponent; otherwise it
        /// is empty, never null.
        /// </summary>
        IFormComponent[] IFormContainer.Children
        {
            get
            {
                return this.Child != null
                    && this.Child.Child is IFormComponent
                    ? new []{(IFormComponent)this.Child.Child}
                    : new IFormComponent[0];
            }
        }

        public SilverPartContainerChildInfo Child { get; private set; }

        /// <summary>
        /// Returns null when there is no child or the child does not implement IPrintExport.
        /// </summary>
        public ExportElement Export(PrintExportContext context)
        {
            var iPrint = this.Child == null
                ? null
                : this.Child.Child as IPrintExport;

            return iPrint != null 
                ? iPrint.Export( context )
                : null;

        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);

            // An empty child_type marks "no child", which Read turns back into a null Child.
            if (this.Child == null || this.Child.Child == null)
                stream.Add("child_type", string.Empty);
            else
            {
                stream.Add("child_type", this.Child.ChildType.AssemblyQualifiedName);
                stream.Add("child_body", this.Child.Child);
            }
        }

        private event Action<SilverPartContainerChildInfo> ChildRead;

        public override void Read(ReadStream stream)
        {
            base.Read(stream);

            // Without the subscription made by BeforeRead, the child entries are left unread and
            // Child keeps its current value.
            if( this.ChildRead == null )
                return;

            var childTypeName = stream.GetValue<string>("child_type", string.Empty);
            var ok = true;

            if (string.IsNullOrEmpty(childTypeName))
                ok = false;
            else
            {
                Type childType = TypeUtilities.FindTypeByFullName(childTypeName, true);
                if (childType == null)
                    ok = false;
                else
                {
                    var child = stream.GetValue("child_body", childType);

                    if (child == null)
                        ok = false;
                    else
                    {
                        this.ChildRead(new SilverPartContainerChildInfo(child));
                    }
                }
            }

            // A blank type name, an unresolved type or a missing body still raise the event, with
            // null, so the handler leaves Child null.
            if (!ok)
            {
                this.ChildRead(null);
            }
        }
    }
}
