/*
 * Maps editor keys to view names through a static table that is filled once, before first use.
 * GetViewName looks up the key. A "default:" prefix limits the answer to registered keys; an
 * unprefixed key that is not registered comes back as itself, so a caller can pass a view name
 * directly.
 */
using System;
using System.Collections.Generic;

namespace Decisions.Web.Mvc.Host.Utilities
{
    public static class EditorFactory
    {
        /// <summary>
        /// Keys are case-sensitive and must be unique. A duplicate Add would throw inside the
        /// static constructor and leave the whole type unusable.
        /// </summary>
        static Dictionary<string, string> register;

        static EditorFactory()
        {
            register = new Dictionary<string, string>();
            register.Add("string", "StringEditor");
            register.Add("check", "BoolEditor");
            register.Add("combo", "ComboEditor");
            register.Add("date", "DateEditor");
            register.Add("longtext", "LongTextEditor");
            register.Add("passwordtext", "PasswordTextModeEditor");
            register.Add("nullablecheck", "NullableBoolEditor");
            register.Add("readonly", "ReadOnlyEditor");
            register.Add("digits", "DigitsEditor");
            register.Add("gridPopup", "GridPopupEditor");
            register.Add("array", "ArrayEditor");
            register.Add("timespan", "TimeSpanEditor");
            register.Add("dateandtime", "DateAndTimeEditor");
            register.Add("themeselector", "ThemeSelector");
            register.Add("shortcut", "ShortcutEditor");
            register.Add("approvalChain", "ApprovalChainEditor");
            register.Add("PickApprovalLevelRule", "PickApprovalLevelRuleEditor");
            // The assembly-qualified keys match only when the incoming string is identical,
            // version and token included. The first of them reuses ComboEditor.
            register.Add("Welnotec.Editors.EditableDropDownEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", "ComboEditor");
            register.Add("Welnotec.Editors.StringFormatEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", "StringFormatEditor");
        }

        public static string GetViewName(string className)
        {
            // Example: "default:check" drops the eight-character prefix, leaving "check", and
            // returns "BoolEditor". A null className throws here.
            if (className.StartsWith("default:"))
            {
                if (register.ContainsKey(className.Substring("default:".Length)))
                    return register[className.Substring("default:".Length)];
                else
                {
                    // A prefixed key that is not registered yields null, so callers must handle
                    // the case where no view is found.
                    return null;
                }
            }
            else
            {
                // Example: "combo" gives "ComboEditor", while an unregistered "MyEditor" is
                // returned unchanged as the view name.
                if (register.ContainsKey(className))
                {
                    return register[className];
                }
                else
                    return className;
            }
        }
    }
}
