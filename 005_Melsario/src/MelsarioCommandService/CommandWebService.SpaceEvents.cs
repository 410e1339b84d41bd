/*
 * Gives thread-safe subscribe and unsubscribe for a set of completion events on the
 * CommandWebService SOAP client, with one event per remote operation name. Each event keeps all
 * its handlers as one immutable delegate in a matching field. Every add or remove builds a new
 * delegate with Delegate.Combine or Delegate.Remove and publishes it with
 * Interlocked.CompareExchange. If another thread changed the field in the meantime, the swap fails
 * and the loop retries from the value it just saw, so concurrent changes are neither lost nor
 * applied twice. No event shares state with another, no call order is required, and nothing here
 * raises the events.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Melsario.MelsarioCommandService
{
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Subscribers to getLoadStatusCompleted are held as a single delegate in
        /// this.getLoadStatusCompletedHandler. Neither accessor edits that delegate in place. Each
        /// builds a replacement and installs it with a compare-and-swap, so concurrent callers need
        /// no lock, and any thread reading the field sees a complete list rather than a
        /// half-updated one.
        /// </summary>
        public event getLoadStatusCompletedEventHandler getLoadStatusCompleted
        {
            // Appends value to the list. The loop repeats until no other thread has replaced the
            // field between this call's read and its swap, so a subscription made at the same
            // moment on another thread is kept alongside this one.
            add
            {
                // The field is read only once, here. On later passes the value returned by
                // CompareExchange is already the freshest contents of the field, so the loop
                // reuses it instead of reading again.
                getLoadStatusCompletedEventHandler loadStatusCompletedEventHandler = this.getLoadStatusCompletedHandler;
                // Declared outside the do block because the while condition after the block must
                // still compare against the snapshot taken in the last pass.
                getLoadStatusCompletedEventHandler target;
                do
                {
                    // target is the list this pass assumes is current. CompareExchange installs
                    // the new list only if the field still holds this exact reference.
                    target = loadStatusCompletedEventHandler;
                    // Combine returns a new delegate whose invocation list is target's followed by
                    // value, so handlers run in the order they subscribed. When target is null it
                    // returns value alone, and when value is null it returns target unchanged. The
                    // cast is needed because Combine is typed as Delegate.
                    getLoadStatusCompletedEventHandler handler = (getLoadStatusCompletedEventHandler)System.Delegate.Combine(target, value);
                    // CompareExchange writes handler only if the field still references target,
                    // and it always returns what the field held before the call. The loop
                    // condition compares that result by reference. The (object) casts bypass the
                    // delegate == operator, which compares invocation lists and could call a
                    // different but equal list a match, ending the loop after a failed swap.
                    loadStatusCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getLoadStatusCompletedEventHandler>(ref this.getLoadStatusCompletedHandler, handler, target);
                }
                while ((object)loadStatusCompletedEventHandler != (object)target);
            }
            // Takes value out of the list, using the same read, rebuild and compare-and-swap retry
            // as add.
            remove
            {
                // A stale read here does no harm. If the field has already moved on, the first
                // CompareExchange fails and hands back the newer list to retry with.
                getLoadStatusCompletedEventHandler statusCompletedEventHandler = this.getLoadStatusCompletedHandler;
                getLoadStatusCompletedEventHandler target;
                do
                {
                    target = statusCompletedEventHandler;
                    // Remove drops the last occurrence of value from target. If value is absent or
                    // null, target comes back unchanged. If nothing is left it returns null, which
                    // puts the field back into its no-subscriber state.
                    getLoadStatusCompletedEventHandler handler = (getLoadStatusCompletedEventHandler)System.Delegate.Remove(target, value);
                    // Example: the field holds A+B. This thread removes B while another thread
                    // adds C, making A+B+C. CompareExchange sees A+B+C instead of the snapshot
                    // A+B, so it writes nothing, and the next pass removes B from A+B+C to install
                    // A+C.
                    statusCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getLoadStatusCompletedEventHandler>(ref this.getLoadStatusCompletedHandler, handler, target);
                }
                while ((object)statusCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// createNewSpaceCompleted uses the same scheme with its own field,
        /// this.createNewSpaceCompletedHandler. Because every event has a separate field,
        /// subscribing to one event never changes another event's list.
        /// </summary>
        public event createNewSpaceCompletedEventHandler createNewSpaceCompleted
        {
            add
            {
                // Before anyone subscribes, this snapshot is null, and the first pass builds a
                // list that holds only value.
                createNewSpaceCompletedEventHandler spaceCompletedEventHandler = this.createNewSpaceCompletedHandler;
                createNewSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // Two-thread trace: both threads read null. Thread one swaps in X. Thread
                    // two's CompareExchange then returns X instead of null, so thread two loops,
                    // combines X with Y, and installs X+Y, keeping both handlers.
                    createNewSpaceCompletedEventHandler handler = (createNewSpaceCompletedEventHandler)System.Delegate.Combine(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<createNewSpaceCompletedEventHandler>(ref this.createNewSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
            remove
            {
                // Unsubscribing when the field is null is allowed. Remove(null, value) yields
                // null, the swap writes null over null, and the loop ends after one pass.
                createNewSpaceCompletedEventHandler spaceCompletedEventHandler = this.createNewSpaceCompletedHandler;
                createNewSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // Subscribing the same handler twice stores it twice, and it runs twice each
                    // time the list is invoked. One remove takes out only the later copy, so every
                    // add needs its own matching remove to fully unsubscribe.
                    createNewSpaceCompletedEventHandler handler = (createNewSpaceCompletedEventHandler)System.Delegate.Remove(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<createNewSpaceCompletedEventHandler>(ref this.createNewSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// deleteSpaceCompleted keeps its handlers in this.deleteSpaceCompletedHandler, and that
        /// field changes only through the two accessors below.
        /// </summary>
        public event deleteSpaceCompletedEventHandler deleteSpaceCompleted
        {
            add
            {
                deleteSpaceCompletedEventHandler spaceCompletedEventHandler = this.deleteSpaceCompletedHandler;
                deleteSpaceCompletedEventHandler target;
                // The body always runs at least once, so an uncontended call costs exactly one
                // Combine and one CompareExchange.
                do
                {
                    target = spaceCompletedEventHandler;
                    deleteSpaceCompletedEventHandler handler = (deleteSpaceCompletedEventHandler)System.Delegate.Combine(target, value);
                    // When the swap fails, the value returned here becomes the next pass's target,
                    // so each retry works from the list that the other thread just installed.
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteSpaceCompletedEventHandler>(ref this.deleteSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
            remove
            {
                // Remove here mirrors add above. The only differences are the Delegate.Remove call
                // and the result that value is taken out rather than appended.
                deleteSpaceCompletedEventHandler spaceCompletedEventHandler = this.deleteSpaceCompletedHandler;
                deleteSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // If value is itself a multicast delegate, Remove looks for its whole
                    // invocation list as a contiguous run inside target. Removing B+C from A+B+C+D
                    // gives A+D. Removing B+D gives back A+B+C+D unchanged, because B and D are
                    // not adjacent.
                    deleteSpaceCompletedEventHandler handler = (deleteSpaceCompletedEventHandler)System.Delegate.Remove(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteSpaceCompletedEventHandler>(ref this.deleteSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// Subscription list for copyCustomSubjectAreaCompleted, kept in
        /// this.copyCustomSubjectAreaCompletedHandler.
        /// </summary>
        public event copyCustomSubjectAreaCompletedEventHandler copyCustomSubjectAreaCompleted
        {
            add
            {
                // Reading a delegate reference is atomic, so this snapshot is always a whole list,
                // even while another thread is mid-swap.
                copyCustomSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.copyCustomSubjectAreaCompletedHandler;
                copyCustomSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // Combine never alters target. Any caller that already holds the old delegate
                    // keeps the old list, so a handler added now is seen only by code that reads
                    // the field after this swap succeeds.
                    copyCustomSubjectAreaCompletedEventHandler handler = (copyCustomSubjectAreaCompletedEventHandler)System.Delegate.Combine(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<copyCustomSubjectAreaCompletedEventHandler>(ref this.copyCustomSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
            remove
            {
                copyCustomSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.copyCustomSubjectAreaCompletedHandler;
                copyCustomSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // Removing a handler that was never added still performs one CompareExchange,
                    // which writes back the same reference. If nothing else touched the field, the
                    // loop ends on the first pass.
                    copyCustomSubjectAreaCompletedEventHandler handler = (copyCustomSubjectAreaCompletedEventHandler)System.Delegate.Remove(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<copyCustomSubjectAreaCompletedEventHandler>(ref this.copyCustomSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// listCustomSubjectAreasCompleted stores its handlers in
        /// this.listCustomSubjectAreasCompletedHandler, and a null field means it has no
        /// subscribers.
        /// </summary>
        public event listCustomSubjectAreasCompletedEventHandler listCustomSubjectAreasCompleted
        {
            add
            {
                listCustomSubjectAreasCompletedEventHandler subjectAreasCompletedEventHandler = this.listCustomSubjectAreasCompletedHandler;
                listCustomSubjectAreasCompletedEventHandler target;
                do
                {
                    // The snapshot from the previous pass, or from the initial read, becomes the
                    // comparand for this attempt.
                    target = subjectAreasCompletedEventHandler;
                    listCustomSubjectAreasCompletedEventHandler handler = (listCustomSubjectAreasCompletedEventHandler)System.Delegate.Combine(target, value);
                    subjectAreasCompletedEventHandler = System.Threading.Interlocked.CompareExchange<listCustomSubjectAreasCompletedEventHandler>(ref this.listCustomSubjectAreasCompletedHandler, handler, target);
                }
                while ((object)subjectAreasCompletedEventHandler != (object)target);
            }
            remove
            {
                listCustomSubjectAreasCompletedEventHandler subjectAreasCompletedEventHandler = this.listCustomSubjectAreasCompletedHandler;
                listCustomSubjectAreasCompletedEventHandler target;
                do
                {
                    target = subjectAreasCompletedEventHandler;
                    // When the last handler is removed, Remove yields null and the field returns
                    // to empty. A later add then starts again from null and yields just the new
                    // handler.
                    listCustomSubjectAreasCompletedEventHandler handler = (listCustomSubjectAreasCompletedEventHandler)System.Delegate.Remove(target, value);
                    subjectAreasCompletedEventHandler = System.Threading.Interlocked.CompareExchange<listCustomSubjectAreasCompletedEventHandler>(ref this.listCustomSubjectAreasCompletedHandler, handler, target);
                }
                while ((object)subjectAreasCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// getSubjectAreaContentCompleted keeps its handler list in
        /// this.getSubjectAreaContentCompletedHandler.
        /// </summary>
        public event getSubjectAreaContentCompletedEventHandler getSubjectAreaContentCompleted
        {
            add
            {
                // The initial value is only a starting guess for the swap. Correctness comes from
                // the CompareExchange check, not from how fresh this read is.
                getSubjectAreaContentCompletedEventHandler contentCompletedEventHandler = this.getSubjectAreaContentCompletedHandler;
                getSubjectAreaContentCompletedEventHandler target;
                do
                {
                    target = contentCompletedEventHandler;
                    getSubjectAreaContentCompletedEventHandler handler = (getSubjectAreaContentCompletedEventHandler)System.Delegate.Combine(target, value);
                    // No lock is taken, so a thread never blocks here. Under heavy contention it
                    // may loop several times instead, and each pass allocates one new combined
                    // delegate.
                    contentCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSubjectAreaContentCompletedEventHandler>(ref this.getSubjectAreaContentCompletedHandler, handler, target);
                }
                while ((object)contentCompletedEventHandler != (object)target);
            }
            remove
            {
                getSubjectAreaContentCompletedEventHandler contentCompletedEventHandler = this.getSubjectAreaContentCompletedHandler;
                getSubjectAreaContentCompletedEventHandler target;
                do
                {
                    target = contentCompletedEventHandler;
                    // A failed attempt's delegate is discarded. Only the delegate built in the
                    // pass whose swap succeeds ever reaches the field.
                    getSubjectAreaContentCompletedEventHandler handler = (getSubjectAreaContentCompletedEventHandler)System.Delegate.Remove(target, value);
                    contentCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSubjectAreaContentCompletedEventHandler>(ref this.getSubjectAreaContentCompletedHandler, handler, target);
                }
                while ((object)contentCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// Handlers for createSubjectAreaCompleted live in this.createSubjectAreaCompletedHandler.
        /// </summary>
        public event createSubjectAreaCompletedEventHandler createSubjectAreaCompleted
        {
            add
            {
                createSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.createSubjectAreaCompletedHandler;
                createSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // Example: the field holds A, and adding B gives A+B with two entries. Adding
                    // A again gives A+B+A with three entries, and A is then called first and
                    // third.
                    createSubjectAreaCompletedEventHandler handler = (createSubjectAreaCompletedEventHandler)System.Delegate.Combine(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<createSubjectAreaCompletedEventHandler>(ref this.createSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
            remove
            {
                createSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.createSubjectAreaCompletedHandler;
                createSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // Continuing that example, removing A from A+B+A takes out the later copy and
                    // leaves A+B, not B+A, so the invocation order of what remains is preserved.
                    createSubjectAreaCompletedEventHandler handler = (createSubjectAreaCompletedEventHandler)System.Delegate.Remove(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<createSubjectAreaCompletedEventHandler>(ref this.createSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// renameSubjectAreaCompleted keeps its subscribers in
        /// this.renameSubjectAreaCompletedHandler.
        /// </summary>
        public event renameSubjectAreaCompletedEventHandler renameSubjectAreaCompleted
        {
            add
            {
                renameSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.renameSubjectAreaCompletedHandler;
                renameSubjectAreaCompletedEventHandler target;
                do
                {
                    // On a retry, target is whatever another thread most recently published, so
                    // value is appended to that list rather than to an outdated one.
                    target = subjectAreaCompletedEventHandler;
                    renameSubjectAreaCompletedEventHandler handler = (renameSubjectAreaCompletedEventHandler)System.Delegate.Combine(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<renameSubjectAreaCompletedEventHandler>(ref this.renameSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
            remove
            {
                renameSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.renameSubjectAreaCompletedHandler;
                renameSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // A handler matches for removal when its target object and method equal those
                    // of an entry. A handler built again from the same instance method on the same
                    // object therefore removes the earlier subscription.
                    renameSubjectAreaCompletedEventHandler handler = (renameSubjectAreaCompletedEventHandler)System.Delegate.Remove(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<renameSubjectAreaCompletedEventHandler>(ref this.renameSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// setSubjectAreaPermissionsCompleted keeps its handlers in
        /// this.setSubjectAreaPermissionsCompletedHandler.
        /// </summary>
        public event setSubjectAreaPermissionsCompletedEventHandler setSubjectAreaPermissionsCompleted
        {
            add
            {
                setSubjectAreaPermissionsCompletedEventHandler permissionsCompletedEventHandler = this.setSubjectAreaPermissionsCompletedHandler;
                setSubjectAreaPermissionsCompletedEventHandler target;
                do
                {
                    target = permissionsCompletedEventHandler;
                    // With value null, Combine returns target itself. The swap then rewrites the
                    // same reference and the add changes nothing.
                    setSubjectAreaPermissionsCompletedEventHandler handler = (setSubjectAreaPermissionsCompletedEventHandler)System.Delegate.Combine(target, value);
                    permissionsCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSubjectAreaPermissionsCompletedEventHandler>(ref this.setSubjectAreaPermissionsCompletedHandler, handler, target);
                }
                while ((object)permissionsCompletedEventHandler != (object)target);
            }
            remove
            {
                setSubjectAreaPermissionsCompletedEventHandler permissionsCompletedEventHandler = this.setSubjectAreaPermissionsCompletedHandler;
                setSubjectAreaPermissionsCompletedEventHandler target;
                do
                {
                    target = permissionsCompletedEventHandler;
                    // A separately written lambda is a different method from one subscribed
                    // earlier, even with the same body. It matches no entry, so Remove returns
                    // target unchanged.
                    setSubjectAreaPermissionsCompletedEventHandler handler = (setSubjectAreaPermissionsCompletedEventHandler)System.Delegate.Remove(target, value);
                    permissionsCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSubjectAreaPermissionsCompletedEventHandler>(ref this.setSubjectAreaPermissionsCompletedHandler, handler, target);
                }
                while ((object)permissionsCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// getSubjectAreaPermissionsCompleted has its own field,
        /// this.getSubjectAreaPermissionsCompletedHandler, separate from the setter event's field
        /// above.
        /// </summary>
        public event getSubjectAreaPermissionsCompletedEventHandler getSubjectAreaPermissionsCompleted
        {
            add
            {
                getSubjectAreaPermissionsCompletedEventHandler permissionsCompletedEventHandler = this.getSubjectAreaPermissionsCompletedHandler;
                getSubjectAreaPermissionsCompletedEventHandler target;
                do
                {
                    target = permissionsCompletedEventHandler;
                    getSubjectAreaPermissionsCompletedEventHandler handler = (getSubjectAreaPermissionsCompletedEventHandler)System.Delegate.Combine(target, value);
                    permissionsCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSubjectAreaPermissionsCompletedEventHandler>(ref this.getSubjectAreaPermissionsCompletedHandler, handler, target);
                }
                while ((object)permissionsCompletedEventHandler != (object)target);
            }
            remove
            {
                getSubjectAreaPermissionsCompletedEventHandler permissionsCompletedEventHandler = this.getSubjectAreaPermissionsCompletedHandler;
                getSubjectAreaPermissionsCompletedEventHandler target;
                do
                {
                    // Each pass restarts from the list the previous CompareExchange reported. A
                    // remove that races with an add on this event therefore still ends with both
                    // changes applied.
                    target = permissionsCompletedEventHandler;
                    getSubjectAreaPermissionsCompletedEventHandler handler = (getSubjectAreaPermissionsCompletedEventHandler)System.Delegate.Remove(target, value);
                    permissionsCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSubjectAreaPermissionsCompletedEventHandler>(ref this.getSubjectAreaPermissionsCompletedHandler, handler, target);
                }
                while ((object)permissionsCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// setSubjectAreaDescriptionCompleted stores its subscribers in
        /// this.setSubjectAreaDescriptionCompletedHandler.
        /// </summary>
        public event setSubjectAreaDescriptionCompletedEventHandler setSubjectAreaDescriptionCompleted
        {
            add
            {
                setSubjectAreaDescriptionCompletedEventHandler descriptionCompletedEventHandler = this.setSubjectAreaDescriptionCompletedHandler;
                setSubjectAreaDescriptionCompletedEventHandler target;
                do
                {
                    target = descriptionCompletedEventHandler;
                    setSubjectAreaDescriptionCompletedEventHandler handler = (setSubjectAreaDescriptionCompletedEventHandler)System.Delegate.Combine(target, value);
                    // Lost-race example: the snapshot is A, another thread installs A+C, and this
                    // pass built A+B. CompareExchange returns A+C, the reference check fails, and
                    // the next pass builds and installs A+C+B.
                    descriptionCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSubjectAreaDescriptionCompletedEventHandler>(ref this.setSubjectAreaDescriptionCompletedHandler, handler, target);
                }
                while ((object)descriptionCompletedEventHandler != (object)target);
            }
            remove
            {
                setSubjectAreaDescriptionCompletedEventHandler descriptionCompletedEventHandler = this.setSubjectAreaDescriptionCompletedHandler;
                setSubjectAreaDescriptionCompletedEventHandler target;
                do
                {
                    target = descriptionCompletedEventHandler;
                    setSubjectAreaDescriptionCompletedEventHandler handler = (setSubjectAreaDescriptionCompletedEventHandler)System.Delegate.Remove(target, value);
                    descriptionCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSubjectAreaDescriptionCompletedEventHandler>(ref this.setSubjectAreaDescriptionCompletedHandler, handler, target);
                }
                while ((object)descriptionCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// getSubjectAreaDescriptionCompleted keeps its handlers in
        /// this.getSubjectAreaDescriptionCompletedHandler.
        /// </summary>
        public event getSubjectAreaDescriptionCompletedEventHandler getSubjectAreaDescriptionCompleted
        {
            add
            {
                getSubjectAreaDescriptionCompletedEventHandler descriptionCompletedEventHandler = this.getSubjectAreaDescriptionCompletedHandler;
                getSubjectAreaDescriptionCompletedEventHandler target;
                do
                {
                    target = descriptionCompletedEventHandler;
                    getSubjectAreaDescriptionCompletedEventHandler handler = (getSubjectAreaDescriptionCompletedEventHandler)System.Delegate.Combine(target, value);
                    descriptionCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSubjectAreaDescriptionCompletedEventHandler>(ref this.getSubjectAreaDescriptionCompletedHandler, handler, target);
                }
                while ((object)descriptionCompletedEventHandler != (object)target);
            }
            remove
            {
                getSubjectAreaDescriptionCompletedEventHandler descriptionCompletedEventHandler = this.getSubjectAreaDescriptionCompletedHandler;
                getSubjectAreaDescriptionCompletedEventHandler target;
                do
                {
                    target = descriptionCompletedEventHandler;
                    // If the field holds only value, Remove returns null, and a successful swap
                    // leaves the event with no subscribers at all.
                    getSubjectAreaDescriptionCompletedEventHandler handler = (getSubjectAreaDescriptionCompletedEventHandler)System.Delegate.Remove(target, value);
                    descriptionCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSubjectAreaDescriptionCompletedEventHandler>(ref this.getSubjectAreaDescriptionCompletedHandler, handler, target);
                }
                while ((object)descriptionCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// setSubjectAreaCompleted keeps its handler list in this.setSubjectAreaCompletedHandler.
        /// </summary>
        public event setSubjectAreaCompletedEventHandler setSubjectAreaCompleted
        {
            add
            {
                setSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.setSubjectAreaCompletedHandler;
                setSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    setSubjectAreaCompletedEventHandler handler = (setSubjectAreaCompletedEventHandler)System.Delegate.Combine(target, value);
                    // Within these accessors the field is written only through CompareExchange.
                    // That is what keeps concurrent adds and removes from overwriting one another.
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSubjectAreaCompletedEventHandler>(ref this.setSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
            remove
            {
                setSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.setSubjectAreaCompletedHandler;
                setSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // Remove never modifies target, so a caller already holding the old list can
                    // still call the handler being removed for that one invocation.
                    setSubjectAreaCompletedEventHandler handler = (setSubjectAreaCompletedEventHandler)System.Delegate.Remove(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSubjectAreaCompletedEventHandler>(ref this.setSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// deleteSubjectAreaCompleted keeps its subscribers in
        /// this.deleteSubjectAreaCompletedHandler.
        /// </summary>
        public event deleteSubjectAreaCompletedEventHandler deleteSubjectAreaCompleted
        {
            add
            {
                deleteSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.deleteSubjectAreaCompletedHandler;
                deleteSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    deleteSubjectAreaCompletedEventHandler handler = (deleteSubjectAreaCompletedEventHandler)System.Delegate.Combine(target, value);
                    // CompareExchange also acts as a full memory barrier. Once it succeeds, the
                    // new delegate is visible to other threads that read the field afterwards.
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteSubjectAreaCompletedEventHandler>(ref this.deleteSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
            remove
            {
                deleteSubjectAreaCompletedEventHandler subjectAreaCompletedEventHandler = this.deleteSubjectAreaCompletedHandler;
                deleteSubjectAreaCompletedEventHandler target;
                do
                {
                    target = subjectAreaCompletedEventHandler;
                    // Removal under contention follows the same retry as add. A failed swap
                    // returns the current list, and that list becomes the next pass's target.
                    deleteSubjectAreaCompletedEventHandler handler = (deleteSubjectAreaCompletedEventHandler)System.Delegate.Remove(target, value);
                    subjectAreaCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteSubjectAreaCompletedEventHandler>(ref this.deleteSubjectAreaCompletedHandler, handler, target);
                }
                while ((object)subjectAreaCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// listSpacesCompleted stores its handlers in this.listSpacesCompletedHandler.
        /// </summary>
        public event listSpacesCompletedEventHandler listSpacesCompleted
        {
            add
            {
                listSpacesCompletedEventHandler spacesCompletedEventHandler = this.listSpacesCompletedHandler;
                listSpacesCompletedEventHandler target;
                do
                {
                    target = spacesCompletedEventHandler;
                    // Count example: with three handlers in target, adding a fourth yields a new
                    // four-entry delegate. The three-entry one is left as it was for any holder of
                    // the old reference.
                    listSpacesCompletedEventHandler handler = (listSpacesCompletedEventHandler)System.Delegate.Combine(target, value);
                    spacesCompletedEventHandler = System.Threading.Interlocked.CompareExchange<listSpacesCompletedEventHandler>(ref this.listSpacesCompletedHandler, handler, target);
                }
                while ((object)spacesCompletedEventHandler != (object)target);
            }
            remove
            {
                listSpacesCompletedEventHandler spacesCompletedEventHandler = this.listSpacesCompletedHandler;
                listSpacesCompletedEventHandler target;
                do
                {
                    target = spacesCompletedEventHandler;
                    // If the list is A+A+A, one remove leaves A+A, so two more removes are needed
                    // before the field goes back to null.
                    listSpacesCompletedEventHandler handler = (listSpacesCompletedEventHandler)System.Delegate.Remove(target, value);
                    spacesCompletedEventHandler = System.Threading.Interlocked.CompareExchange<listSpacesCompletedEventHandler>(ref this.listSpacesCompletedHandler, handler, target);
                }
                while ((object)spacesCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// deleteLastDataFromSpaceCompleted keeps its subscribers in
        /// this.deleteLastDataFromSpaceCompletedHandler.
        /// </summary>
        public event deleteLastDataFromSpaceCompletedEventHandler deleteLastDataFromSpaceCompleted
        {
            add
            {
                deleteLastDataFromSpaceCompletedEventHandler spaceCompletedEventHandler = this.deleteLastDataFromSpaceCompletedHandler;
                deleteLastDataFromSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // The generic CompareExchange works here because delegate types are reference
                    // types, so it compares and swaps object references.
                    deleteLastDataFromSpaceCompletedEventHandler handler = (deleteLastDataFromSpaceCompletedEventHandler)System.Delegate.Combine(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteLastDataFromSpaceCompletedEventHandler>(ref this.deleteLastDataFromSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
            remove
            {
                deleteLastDataFromSpaceCompletedEventHandler spaceCompletedEventHandler = this.deleteLastDataFromSpaceCompletedHandler;
                deleteLastDataFromSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // Unsubscribing from this event has no effect on
                    // deleteAllDataFromSpaceCompleted below, which keeps a separate field.
                    deleteLastDataFromSpaceCompletedEventHandler handler = (deleteLastDataFromSpaceCompletedEventHandler)System.Delegate.Remove(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteLastDataFromSpaceCompletedEventHandler>(ref this.deleteLastDataFromSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// deleteAllDataFromSpaceCompleted keeps its handler list in
        /// this.deleteAllDataFromSpaceCompletedHandler.
        /// </summary>
        public event deleteAllDataFromSpaceCompletedEventHandler deleteAllDataFromSpaceCompleted
        {
            add
            {
                deleteAllDataFromSpaceCompletedEventHandler spaceCompletedEventHandler = this.deleteAllDataFromSpaceCompletedHandler;
                deleteAllDataFromSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // The combined delegate has target's entries first and value last, so a newly
                    // added handler runs after every handler already subscribed.
                    deleteAllDataFromSpaceCompletedEventHandler handler = (deleteAllDataFromSpaceCompletedEventHandler)System.Delegate.Combine(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteAllDataFromSpaceCompletedEventHandler>(ref this.deleteAllDataFromSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
            remove
            {
                deleteAllDataFromSpaceCompletedEventHandler spaceCompletedEventHandler = this.deleteAllDataFromSpaceCompletedHandler;
                deleteAllDataFromSpaceCompletedEventHandler target;
                do
                {
                    target = spaceCompletedEventHandler;
                    // If the swap succeeded, the returned value equals target by reference and the
                    // loop stops. Any other reference means the field moved, and the loop runs
                    // again.
                    deleteAllDataFromSpaceCompletedEventHandler handler = (deleteAllDataFromSpaceCompletedEventHandler)System.Delegate.Remove(target, value);
                    spaceCompletedEventHandler = System.Threading.Interlocked.CompareExchange<deleteAllDataFromSpaceCompletedEventHandler>(ref this.deleteAllDataFromSpaceCompletedHandler, handler, target);
                }
                while ((object)spaceCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// executeScheduledReportCompleted stores its subscribers in
        /// this.executeScheduledReportCompletedHandler.
        /// </summary>
        public event executeScheduledReportCompletedEventHandler executeScheduledReportCompleted
        {
            add
            {
                executeScheduledReportCompletedEventHandler reportCompletedEventHandler = this.executeScheduledReportCompletedHandler;
                executeScheduledReportCompletedEventHandler target;
                do
                {
                    target = reportCompletedEventHandler;
                    // Adding several handlers at once is allowed. A multicast value is appended as
                    // a whole run, so A+B combined with C+D gives A+B+C+D.
                    executeScheduledReportCompletedEventHandler handler = (executeScheduledReportCompletedEventHandler)System.Delegate.Combine(target, value);
                    reportCompletedEventHandler = System.Threading.Interlocked.CompareExchange<executeScheduledReportCompletedEventHandler>(ref this.executeScheduledReportCompletedHandler, handler, target);
                }
                while ((object)reportCompletedEventHandler != (object)target);
            }
            remove
            {
                executeScheduledReportCompletedEventHandler reportCompletedEventHandler = this.executeScheduledReportCompletedHandler;
                executeScheduledReportCompletedEventHandler target;
                do
                {
                    target = reportCompletedEventHandler;
                    executeScheduledReportCompletedEventHandler handler = (executeScheduledReportCompletedEventHandler)System.Delegate.Remove(target, value);
                    reportCompletedEventHandler = System.Threading.Interlocked.CompareExchange<executeScheduledReportCompletedEventHandler>(ref this.executeScheduledReportCompletedHandler, handler, target);
                }
                while ((object)reportCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// exportReportToPNGCompleted keeps its handlers in this.exportReportToPNGCompletedHandler.
        /// </summary>
        public event exportReportToPNGCompletedEventHandler exportReportToPNGCompleted
        {
            add
            {
                exportReportToPNGCompletedEventHandler pngCompletedEventHandler = this.exportReportToPNGCompletedHandler;
                exportReportToPNGCompletedEventHandler target;
                do
                {
                    target = pngCompletedEventHandler;
                    // Each pass builds from the local target and not from the field, so the list
                    // being combined cannot change while Combine runs.
                    exportReportToPNGCompletedEventHandler handler = (exportReportToPNGCompletedEventHandler)System.Delegate.Combine(target, value);
                    pngCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToPNGCompletedEventHandler>(ref this.exportReportToPNGCompletedHandler, handler, target);
                }
                while ((object)pngCompletedEventHandler != (object)target);
            }
            remove
            {
                exportReportToPNGCompletedEventHandler pngCompletedEventHandler = this.exportReportToPNGCompletedHandler;
                exportReportToPNGCompletedEventHandler target;
                do
                {
                    target = pngCompletedEventHandler;
                    // When value is absent, handler is the same reference as target.
                    // CompareExchange then succeeds trivially and the loop ends without altering
                    // the list.
                    exportReportToPNGCompletedEventHandler handler = (exportReportToPNGCompletedEventHandler)System.Delegate.Remove(target, value);
                    pngCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToPNGCompletedEventHandler>(ref this.exportReportToPNGCompletedHandler, handler, target);
                }
                while ((object)pngCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// exportReportToPDFCompleted keeps its subscribers in
        /// this.exportReportToPDFCompletedHandler.
        /// </summary>
        public event exportReportToPDFCompletedEventHandler exportReportToPDFCompleted
        {
            add
            {
                exportReportToPDFCompletedEventHandler pdfCompletedEventHandler = this.exportReportToPDFCompletedHandler;
                exportReportToPDFCompletedEventHandler target;
                do
                {
                    target = pdfCompletedEventHandler;
                    // With both target and value null, Combine returns null, and the add leaves
                    // the field empty.
                    exportReportToPDFCompletedEventHandler handler = (exportReportToPDFCompletedEventHandler)System.Delegate.Combine(target, value);
                    pdfCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToPDFCompletedEventHandler>(ref this.exportReportToPDFCompletedHandler, handler, target);
                }
                while ((object)pdfCompletedEventHandler != (object)target);
            }
            remove
            {
                exportReportToPDFCompletedEventHandler pdfCompletedEventHandler = this.exportReportToPDFCompletedHandler;
                exportReportToPDFCompletedEventHandler target;
                do
                {
                    target = pdfCompletedEventHandler;
                    exportReportToPDFCompletedEventHandler handler = (exportReportToPDFCompletedEventHandler)System.Delegate.Remove(target, value);
                    pdfCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToPDFCompletedEventHandler>(ref this.exportReportToPDFCompletedHandler, handler, target);
                }
                while ((object)pdfCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// exportReportToPPTCompleted stores its handler list in
        /// this.exportReportToPPTCompletedHandler.
        /// </summary>
        public event exportReportToPPTCompletedEventHandler exportReportToPPTCompleted
        {
            add
            {
                exportReportToPPTCompletedEventHandler pptCompletedEventHandler = this.exportReportToPPTCompletedHandler;
                exportReportToPPTCompletedEventHandler target;
                do
                {
                    target = pptCompletedEventHandler;
                    // Retries are bounded only by contention. Each failed pass means some other
                    // add or remove on this event succeeded, so the threads as a group always make
                    // progress.
                    exportReportToPPTCompletedEventHandler handler = (exportReportToPPTCompletedEventHandler)System.Delegate.Combine(target, value);
                    pptCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToPPTCompletedEventHandler>(ref this.exportReportToPPTCompletedHandler, handler, target);
                }
                while ((object)pptCompletedEventHandler != (object)target);
            }
            remove
            {
                exportReportToPPTCompletedEventHandler pptCompletedEventHandler = this.exportReportToPPTCompletedHandler;
                exportReportToPPTCompletedEventHandler target;
                do
                {
                    target = pptCompletedEventHandler;
                    // Example: removing C from A+B+C yields A+B, and removing A from that yields
                    // B. Each result is a new delegate, and only the last successful swap decides
                    // what the field holds.
                    exportReportToPPTCompletedEventHandler handler = (exportReportToPPTCompletedEventHandler)System.Delegate.Remove(target, value);
                    pptCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToPPTCompletedEventHandler>(ref this.exportReportToPPTCompletedHandler, handler, target);
                }
                while ((object)pptCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// exportReportToXLSCompleted keeps its subscribers in
        /// this.exportReportToXLSCompletedHandler.
        /// </summary>
        public event exportReportToXLSCompletedEventHandler exportReportToXLSCompleted
        {
            add
            {
                exportReportToXLSCompletedEventHandler xlsCompletedEventHandler = this.exportReportToXLSCompletedHandler;
                exportReportToXLSCompletedEventHandler target;
                do
                {
                    target = xlsCompletedEventHandler;
                    // A failed swap leaves the field exactly as the other thread set it. Nothing
                    // from this pass is written until the reference check succeeds.
                    exportReportToXLSCompletedEventHandler handler = (exportReportToXLSCompletedEventHandler)System.Delegate.Combine(target, value);
                    xlsCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToXLSCompletedEventHandler>(ref this.exportReportToXLSCompletedHandler, handler, target);
                }
                while ((object)xlsCompletedEventHandler != (object)target);
            }
            remove
            {
                exportReportToXLSCompletedEventHandler xlsCompletedEventHandler = this.exportReportToXLSCompletedHandler;
                exportReportToXLSCompletedEventHandler target;
                do
                {
                    target = xlsCompletedEventHandler;
                    exportReportToXLSCompletedEventHandler handler = (exportReportToXLSCompletedEventHandler)System.Delegate.Remove(target, value);
                    xlsCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToXLSCompletedEventHandler>(ref this.exportReportToXLSCompletedHandler, handler, target);
                }
                while ((object)xlsCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// exportReportToCSVCompleted keeps its handlers in this.exportReportToCSVCompletedHandler.
        /// </summary>
        public event exportReportToCSVCompletedEventHandler exportReportToCSVCompleted
        {
            add
            {
                exportReportToCSVCompletedEventHandler csvCompletedEventHandler = this.exportReportToCSVCompletedHandler;
                exportReportToCSVCompletedEventHandler target;
                do
                {
                    target = csvCompletedEventHandler;
                    // The swap succeeds only against the exact reference read earlier. A list that
                    // was replaced and then set back to an equal but new delegate still fails the
                    // check and causes a retry.
                    exportReportToCSVCompletedEventHandler handler = (exportReportToCSVCompletedEventHandler)System.Delegate.Combine(target, value);
                    csvCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToCSVCompletedEventHandler>(ref this.exportReportToCSVCompletedHandler, handler, target);
                }
                while ((object)csvCompletedEventHandler != (object)target);
            }
            remove
            {
                exportReportToCSVCompletedEventHandler csvCompletedEventHandler = this.exportReportToCSVCompletedHandler;
                exportReportToCSVCompletedEventHandler target;
                do
                {
                    target = csvCompletedEventHandler;
                    // Removing value and adding it back later puts it at the end of the list, so
                    // its invocation order can change.
                    exportReportToCSVCompletedEventHandler handler = (exportReportToCSVCompletedEventHandler)System.Delegate.Remove(target, value);
                    csvCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToCSVCompletedEventHandler>(ref this.exportReportToCSVCompletedHandler, handler, target);
                }
                while ((object)csvCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// exportReportToRTFCompleted keeps its subscribers in
        /// this.exportReportToRTFCompletedHandler.
        /// </summary>
        public event exportReportToRTFCompletedEventHandler exportReportToRTFCompleted
        {
            add
            {
                exportReportToRTFCompletedEventHandler rtfCompletedEventHandler = this.exportReportToRTFCompletedHandler;
                exportReportToRTFCompletedEventHandler target;
                do
                {
                    target = rtfCompletedEventHandler;
                    // The new list exists only in this local variable until CompareExchange
                    // publishes it. No other thread can observe a list built in a failed pass.
                    exportReportToRTFCompletedEventHandler handler = (exportReportToRTFCompletedEventHandler)System.Delegate.Combine(target, value);
                    rtfCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToRTFCompletedEventHandler>(ref this.exportReportToRTFCompletedHandler, handler, target);
                }
                while ((object)rtfCompletedEventHandler != (object)target);
            }
            remove
            {
                exportReportToRTFCompletedEventHandler rtfCompletedEventHandler = this.exportReportToRTFCompletedHandler;
                exportReportToRTFCompletedEventHandler target;
                do
                {
                    target = rtfCompletedEventHandler;
                    exportReportToRTFCompletedEventHandler handler = (exportReportToRTFCompletedEventHandler)System.Delegate.Remove(target, value);
                    rtfCompletedEventHandler = System.Threading.Interlocked.CompareExchange<exportReportToRTFCompletedEventHandler>(ref this.exportReportToRTFCompletedHandler, handler, target);
                }
                while ((object)rtfCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// getExportDataCompleted keeps its handler list in this.getExportDataCompletedHandler.
        /// </summary>
        public event getExportDataCompletedEventHandler getExportDataCompleted
        {
            add
            {
                getExportDataCompletedEventHandler dataCompletedEventHandler = this.getExportDataCompletedHandler;
                getExportDataCompletedEventHandler target;
                do
                {
                    target = dataCompletedEventHandler;
                    // Same append-and-swap as the other events. Only the field and the delegate
                    // type differ, so any change to the retry logic has to be made in every
                    // accessor alike.
                    getExportDataCompletedEventHandler handler = (getExportDataCompletedEventHandler)System.Delegate.Combine(target, value);
                    dataCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getExportDataCompletedEventHandler>(ref this.getExportDataCompletedHandler, handler, target);
                }
                while ((object)dataCompletedEventHandler != (object)target);
            }
            remove
            {
                getExportDataCompletedEventHandler dataCompletedEventHandler = this.getExportDataCompletedHandler;
                getExportDataCompletedEventHandler target;
                do
                {
                    target = dataCompletedEventHandler;
                    // The comparison after this call uses the reference returned here. The loop
                    // ends only when that reference is this pass's target, which means the swap
                    // happened.
                    getExportDataCompletedEventHandler handler = (getExportDataCompletedEventHandler)System.Delegate.Remove(target, value);
                    dataCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getExportDataCompletedEventHandler>(ref this.getExportDataCompletedHandler, handler, target);
                }
                while ((object)dataCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// setSpaceSSOPasswordCompleted keeps its subscribers in
        /// this.setSpaceSSOPasswordCompletedHandler.
        /// </summary>
        public event setSpaceSSOPasswordCompletedEventHandler setSpaceSSOPasswordCompleted
        {
            add
            {
                setSpaceSSOPasswordCompletedEventHandler passwordCompletedEventHandler = this.setSpaceSSOPasswordCompletedHandler;
                setSpaceSSOPasswordCompletedEventHandler target;
                do
                {
                    target = passwordCompletedEventHandler;
                    // Concurrent adds from different threads each end up in the list exactly once,
                    // in the order their swaps succeed rather than the order the calls began.
                    setSpaceSSOPasswordCompletedEventHandler handler = (setSpaceSSOPasswordCompletedEventHandler)System.Delegate.Combine(target, value);
                    passwordCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSpaceSSOPasswordCompletedEventHandler>(ref this.setSpaceSSOPasswordCompletedHandler, handler, target);
                }
                while ((object)passwordCompletedEventHandler != (object)target);
            }
            remove
            {
                setSpaceSSOPasswordCompletedEventHandler passwordCompletedEventHandler = this.setSpaceSSOPasswordCompletedHandler;
                setSpaceSSOPasswordCompletedEventHandler target;
                do
                {
                    target = passwordCompletedEventHandler;
                    setSpaceSSOPasswordCompletedEventHandler handler = (setSpaceSSOPasswordCompletedEventHandler)System.Delegate.Remove(target, value);
                    passwordCompletedEventHandler = System.Threading.Interlocked.CompareExchange<setSpaceSSOPasswordCompletedEventHandler>(ref this.setSpaceSSOPasswordCompletedHandler, handler, target);
                }
                while ((object)passwordCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// This event keeps its handlers in this.extractSalesforceDataCompletedHandler, under the
        /// same lock-free scheme as the events above.
        /// </summary>
        public event extractSalesforceDataCompletedEventHandler extractSalesforceDataCompleted
        {
            add
            {
                extractSalesforceDataCompletedEventHandler dataCompletedEventHandler = this.extractSalesforceDataCompletedHandler;
                extractSalesforceDataCompletedEventHandler target;
                do
                {
                    target = dataCompletedEventHandler;
                    // Starting from an empty field, the first successful pass stores value itself,
                    // not a wrapper, because Combine(null, value) returns value.
                    extractSalesforceDataCompletedEventHandler handler = (extractSalesforceDataCompletedEventHandler)System.Delegate.Combine(target, value);
                    dataCompletedEventHandler = System.Threading.Interlocked.CompareExchange<extractSalesforceDataCompletedEventHandler>(ref this.extractSalesforceDataCompletedHandler, handler, target);
                }
                while ((object)dataCompletedEventHandler != (object)target);
            }
            remove
            {
                extractSalesforceDataCompletedEventHandler dataCompletedEventHandler = this.extractSalesforceDataCompletedHandler;
                extractSalesforceDataCompletedEventHandler target;
                do
                {
                    target = dataCompletedEventHandler;
                    // An unsubscribe that finds no match still completes normally. It neither
                    // throws nor changes the field.
                    extractSalesforceDataCompletedEventHandler handler = (extractSalesforceDataCompletedEventHandler)System.Delegate.Remove(target, value);
                    dataCompletedEventHandler = System.Threading.Interlocked.CompareExchange<extractSalesforceDataCompletedEventHandler>(ref this.extractSalesforceDataCompletedHandler, handler, target);
                }
                while ((object)dataCompletedEventHandler != (object)target);
            }
        }
        
        /// <summary>
        /// getSpaceJNLPFileCompleted keeps its subscribers in
        /// this.getSpaceJNLPFileCompletedHandler.
        /// </summary>
        public event getSpaceJNLPFileCompletedEventHandler getSpaceJNLPFileCompleted
        {
            add
            {
                getSpaceJNLPFileCompletedEventHandler jnlpCompletedEventHandler = this.getSpaceJNLPFileCompletedHandler;
                getSpaceJNLPFileCompletedEventHandler target;
                do
                {
                    target = jnlpCompletedEventHandler;
                    // Two-handler trace: with X subscribed, adding Y installs X+Y if the field
                    // still holds X. If another thread has already removed X, leaving null, the
                    // retry installs just Y.
                    getSpaceJNLPFileCompletedEventHandler handler = (getSpaceJNLPFileCompletedEventHandler)System.Delegate.Combine(target, value);
                    jnlpCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSpaceJNLPFileCompletedEventHandler>(ref this.getSpaceJNLPFileCompletedHandler, handler, target);
                }
                while ((object)jnlpCompletedEventHandler != (object)target);
            }
            remove
            {
                getSpaceJNLPFileCompletedEventHandler jnlpCompletedEventHandler = this.getSpaceJNLPFileCompletedHandler;
                getSpaceJNLPFileCompletedEventHandler target;
                do
                {
                    target = jnlpCompletedEventHandler;
                    // Removing Y from X+Y gives X. Removing X then gives null, so the event is
                    // empty again.
                    getSpaceJNLPFileCompletedEventHandler handler = (getSpaceJNLPFileCompletedEventHandler)System.Delegate.Remove(target, value);
                    // As in every remove above, the local value is retried until the field still
                    // matches this pass's snapshot, so a concurrent change is never overwritten by
                    // this removal.
                    jnlpCompletedEventHandler = System.Threading.Interlocked.CompareExchange<getSpaceJNLPFileCompletedEventHandler>(ref this.getSpaceJNLPFileCompletedHandler, handler, target);
                }
                while ((object)jnlpCompletedEventHandler != (object)target);
            }
        }
    }
}
