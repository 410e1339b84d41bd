/*
 * Exposes subscribable events on the SOAP client class for group, ACL, user, OpenID, release,
 * account and allowed-IP operations, each backed by its own delegate field. Every add and remove
 * accessor goes through two shared generic helpers. These helpers update the backing field with a
 * compare-and-swap retry loop instead of a lock. Each new handler list is built aside and
 * published atomically, so subscribers on different threads cannot overwrite one another's
 * changes. Delegates are immutable, so any copy of a field taken before an update keeps its old
 * invocation list.
 */
namespace Melsario.MelsarioCommandService {
    using System;
    using System.Threading;
    using System.Web.Services.Protocols;

    public partial class CommandWebService : SoapHttpClientProtocol {

        /// <summary>
        /// Appends value to the delegate held in field without taking a lock. T must be a delegate
        /// type at run time. The casts through object let a class-constrained generic call
        /// Delegate.Combine, and a non-delegate T would fail with InvalidCastException. When the
        /// field is null, Combine returns value itself, so the first subscriber becomes the whole
        /// list. Subscribing the same handler twice stores it twice.
        /// </summary>
        private static void AddEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T original;
            do {
                original = current;
                // Combine builds a new delegate and leaves original untouched, so nothing visible
                // changes until the exchange below succeeds.
                T combined = (T)(object)Delegate.Combine((Delegate)(object)original, (Delegate)(object)value);
                // CompareExchange writes combined only if field still holds original, and it
                // returns what the field held; the loop compares that by reference. Example: the
                // field holds A, and this thread builds A+B while another thread swaps in A+C. The
                // call returns A+C, which differs from A, so the loop retries and publishes A+C+B,
                // keeping both handlers.
                current = Interlocked.CompareExchange(ref field, combined, original);
            } while (current != original);
        }

        /// <summary>
        /// Removes value from the delegate in field with the same read, build and compare-and-swap
        /// loop as AddEventHandler.
        /// </summary>
        private static void RemoveEventHandler<T>(ref T field, T value) where T : class {
            T current = field;
            T original;
            do {
                original = current;
                // Delegate.Remove drops the last occurrence of value's invocation list. If value
                // is null or not subscribed, the result is original itself, and the exchange just
                // rewrites the same reference. Removing the only handler yields null, leaving the
                // field empty.
                T reduced = (T)(object)Delegate.Remove((Delegate)(object)original, (Delegate)(object)value);
                // A mismatch means another thread changed the field between the read and the swap.
                // The removal is then recomputed from that newer list, so the other thread's
                // change is not discarded.
                current = Interlocked.CompareExchange(ref field, reduced, original);
            } while (current != original);
        }

        /// <summary>
        /// Each event passes its own backing field by ref, so the helper's compare-and-swap acts on
        /// that field itself rather than on a local copy.
        /// </summary>
        public event listGroupsInSpaceCompletedEventHandler listGroupsInSpaceCompleted {
            add { AddEventHandler(ref listGroupsInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref listGroupsInSpaceCompletedHandler, value); }
        }

        public event listGroupAclsInSpaceCompletedEventHandler listGroupAclsInSpaceCompleted {
            add { AddEventHandler(ref listGroupAclsInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref listGroupAclsInSpaceCompletedHandler, value); }
        }

        public event addAclToGroupInSpaceCompletedEventHandler addAclToGroupInSpaceCompleted {
            add { AddEventHandler(ref addAclToGroupInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref addAclToGroupInSpaceCompletedHandler, value); }
        }

        public event removeAclFromGroupInSpaceCompletedEventHandler removeAclFromGroupInSpaceCompleted {
            add { AddEventHandler(ref removeAclFromGroupInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref removeAclFromGroupInSpaceCompletedHandler, value); }
        }

        public event addUserToGroupInSpaceCompletedEventHandler addUserToGroupInSpaceCompleted {
            add { AddEventHandler(ref addUserToGroupInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref addUserToGroupInSpaceCompletedHandler, value); }
        }

        public event removeUserFromGroupInSpaceCompletedEventHandler removeUserFromGroupInSpaceCompleted {
            add { AddEventHandler(ref removeUserFromGroupInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref removeUserFromGroupInSpaceCompletedHandler, value); }
        }

        public event listUsersInGroupInSpaceCompletedEventHandler listUsersInGroupInSpaceCompleted {
            add { AddEventHandler(ref listUsersInGroupInSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref listUsersInGroupInSpaceCompletedHandler, value); }
        }

        public event listUserGroupMembershipCompletedEventHandler listUserGroupMembershipCompleted {
            add { AddEventHandler(ref listUserGroupMembershipCompletedHandler, value); }
            remove { RemoveEventHandler(ref listUserGroupMembershipCompletedHandler, value); }
        }

        public event listProxyUsersCompletedEventHandler listProxyUsersCompleted {
            add { AddEventHandler(ref listProxyUsersCompletedHandler, value); }
            remove { RemoveEventHandler(ref listProxyUsersCompletedHandler, value); }
        }

        public event listOpenIDsCompletedEventHandler listOpenIDsCompleted {
            add { AddEventHandler(ref listOpenIDsCompletedHandler, value); }
            remove { RemoveEventHandler(ref listOpenIDsCompletedHandler, value); }
        }

        /// <summary>
        /// addOpenIDCompleted and removeOpenIDCompleted use separate fields, so subscribing to one
        /// leaves the other's handler list unchanged.
        /// </summary>
        public event addOpenIDCompletedEventHandler addOpenIDCompleted {
            add { AddEventHandler(ref addOpenIDCompletedHandler, value); }
            remove { RemoveEventHandler(ref addOpenIDCompletedHandler, value); }
        }

        public event removeOpenIDCompletedEventHandler removeOpenIDCompleted {
            add { AddEventHandler(ref removeOpenIDCompletedHandler, value); }
            remove { RemoveEventHandler(ref removeOpenIDCompletedHandler, value); }
        }

        public event setUserDefaultSpaceCompletedEventHandler setUserDefaultSpaceCompleted {
            add { AddEventHandler(ref setUserDefaultSpaceCompletedHandler, value); }
            remove { RemoveEventHandler(ref setUserDefaultSpaceCompletedHandler, value); }
        }

        public event listReleasesCompletedEventHandler listReleasesCompleted {
            add { AddEventHandler(ref listReleasesCompletedHandler, value); }
            remove { RemoveEventHandler(ref listReleasesCompletedHandler, value); }
        }

        public event getUserReleaseCompletedEventHandler getUserReleaseCompleted {
            add { AddEventHandler(ref getUserReleaseCompletedHandler, value); }
            remove { RemoveEventHandler(ref getUserReleaseCompletedHandler, value); }
        }

        public event setUserReleaseCompletedEventHandler setUserReleaseCompleted {
            add { AddEventHandler(ref setUserReleaseCompletedHandler, value); }
            remove { RemoveEventHandler(ref setUserReleaseCompletedHandler, value); }
        }

        public event enableUserCompletedEventHandler enableUserCompleted {
            add { AddEventHandler(ref enableUserCompletedHandler, value); }
            remove { RemoveEventHandler(ref enableUserCompletedHandler, value); }
        }

        public event unlockUserCompletedEventHandler unlockUserCompleted {
            add { AddEventHandler(ref unlockUserCompletedHandler, value); }
            remove { RemoveEventHandler(ref unlockUserCompletedHandler, value); }
        }

        /// <summary>
        /// Removing a handler that was only added to a different event leaves this field as it was,
        /// because Delegate.Remove finds no match in it.
        /// </summary>
        public event deleteUserCompletedEventHandler deleteUserCompleted {
            add { AddEventHandler(ref deleteUserCompletedHandler, value); }
            remove { RemoveEventHandler(ref deleteUserCompletedHandler, value); }
        }

        public event enableAccountCompletedEventHandler enableAccountCompleted {
            add { AddEventHandler(ref enableAccountCompletedHandler, value); }
            remove { RemoveEventHandler(ref enableAccountCompletedHandler, value); }
        }

        public event addProxyUserCompletedEventHandler addProxyUserCompleted {
            add { AddEventHandler(ref addProxyUserCompletedHandler, value); }
            remove { RemoveEventHandler(ref addProxyUserCompletedHandler, value); }
        }

        public event removeProxyUserCompletedEventHandler removeProxyUserCompleted {
            add { AddEventHandler(ref removeProxyUserCompletedHandler, value); }
            remove { RemoveEventHandler(ref removeProxyUserCompletedHandler, value); }
        }

        public event listCreatedUsersCompletedEventHandler listCreatedUsersCompleted {
            add { AddEventHandler(ref listCreatedUsersCompletedHandler, value); }
            remove { RemoveEventHandler(ref listCreatedUsersCompletedHandler, value); }
        }

        public event listManagedUsersCompletedEventHandler listManagedUsersCompleted {
            add { AddEventHandler(ref listManagedUsersCompletedHandler, value); }
            remove { RemoveEventHandler(ref listManagedUsersCompletedHandler, value); }
        }

        public event listAllowedIpsCompletedEventHandler listAllowedIpsCompleted {
            add { AddEventHandler(ref listAllowedIpsCompletedHandler, value); }
            remove { RemoveEventHandler(ref listAllowedIpsCompletedHandler, value); }
        }

        public event addAllowedIpCompletedEventHandler addAllowedIpCompleted {
            add { AddEventHandler(ref addAllowedIpCompletedHandler, value); }
            remove { RemoveEventHandler(ref addAllowedIpCompletedHandler, value); }
        }

        public event removeAllowedIpCompletedEventHandler removeAllowedIpCompleted {
            add { AddEventHandler(ref removeAllowedIpCompletedHandler, value); }
            remove { RemoveEventHandler(ref removeAllowedIpCompletedHandler, value); }
        }

        /// <summary>
        /// Like the others, this event's accessors hold no lock, so add and remove may run from any
        /// thread, even while another thread is subscribing to the same event.
        /// </summary>
        public event listAllowedIPAddrsForAccountCompletedEventHandler listAllowedIPAddrsForAccountCompleted {
            add { AddEventHandler(ref listAllowedIPAddrsForAccountCompletedHandler, value); }
            remove { RemoveEventHandler(ref listAllowedIPAddrsForAccountCompletedHandler, value); }
        }
    }
}
