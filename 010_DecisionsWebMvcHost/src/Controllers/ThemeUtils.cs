/*
 * Builds XAML resource dictionaries and editable theme documents for the web host. It reads a
 * themes.xml catalog from a folder derived from the current request, or from the process working
 * directory, loads each theme's XML fragment files, and overlays per-name data fetched from the
 * theme service. A named catalog theme gets the default theme's fragments placed ahead of its own,
 * so later fragments override earlier ones key by key. A name not in the catalog falls back to the
 * default theme's fragments plus stored service data. Theme builds keep per-category lists of (key
 * attribute, element) pairs, replace same-key entries in place and write the lists out in a fixed
 * category order.
 */
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Theme;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Portal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Decisions.Web.MVC.Host.Controllers
{
    /// <summary>
    /// Nothing is cached between calls: each public method reloads themes.xml and the fragment
    /// files from disk, so edits show up on the next call.
    /// </summary>
    public static class ThemeUtils
    {
        /// <summary>
        /// Attribute names read from themes.xml, fragment files and generated elements. Key and
        /// Value are unqualified here; x:Key lookups combine KEY_ATTRIBUTE with KeyNamespace.
        /// </summary>
        private const string NAME_ATTRIBUTE = "Name";
        private const string KEY_ATTRIBUTE = "Key";
        private const string VALUE_ATTRIBUTE = "Value";
        private const string TYPE_ATTRIBUTE = "Type";
        private const string PATH_ATTRIBUTE = "Path";
        private const string IS_DEFAULT_ATTRIBUTE = "IsDefault";
        private const string DEPENDS_ON_ATTRIBUTE = "DependsOn";
        private const string USE_IN_DEFINITION_ATTRIBUTE = "UseInDefinition";
        private const string GENERATE_TEXT_BLOCK_ATTRIBUTE = "GenerateTextBlock";

        /// <summary>
        /// Namespace bound to the themes prefix on theme-definition roots through
        /// ThemesNamespaceAttribute.
        /// </summary>
        private static readonly XNamespace TorsanixNamespace = XNamespace.Get("http://torsanix.com/themes");
        /// <summary>
        /// XAML presentation namespace, used for every generated element name such as
        /// ResourceDictionary, Color, the brushes, Style and Setter.
        /// </summary>
        private static readonly XNamespace RootNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml/presentation");
        /// <summary>
        /// XAML language namespace; every x:Key attribute that GetAttributeForKey creates lives
        /// here.
        /// </summary>
        private static readonly XNamespace KeyNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
        /// <summary>
        /// Maps the sys prefix to System types in mscorlib, so String and Double resources can be
        /// declared as elements.
        /// </summary>
        private static readonly XNamespace CoreNamespace = XNamespace.Get("clr-namespace:System;assembly=mscorlib");

        /// <summary>
        /// Values compared against fragment root attributes: an attribute whose value equals one of
        /// these namespaces is not copied onto the output root. The string-to-XNamespace comparison
        /// works because a string converts implicitly to XNamespace, and XNamespace.Get returns one
        /// shared instance per name.
        /// </summary>
        private static readonly XNamespace[] IgnorableNamespaces = new XNamespace[]
        {
            XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml/presentation"),
            XNamespace.Get("http://torsanix.com/themes"),
            XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance"),
        };

        /// <summary>
        /// Prebuilt xmlns:themes declaration added to each theme-definition root.
        /// </summary>
        private static XAttribute ThemesNamespaceAttribute = new XAttribute(XNamespace.Xmlns + "themes", TorsanixNamespace);
        /// <summary>
        /// xmlns:sys declaration; GetTheme copies only its name and value onto the dictionary root
        /// when font resources are present.
        /// </summary>
        private static XAttribute CoreNamespaceAttribute = new XAttribute(XNamespace.Xmlns + "sys", CoreNamespace);

        /// <summary>
        /// Font attributes that get split into standalone resources, mapped to the sys type each
        /// resource is declared as: FontSize becomes sys:Double and the rest sys:String. Attributes
        /// not listed here survive only as literal Style setters.
        /// </summary>
        private static readonly Dictionary<string, string> KnownBaseFontAttributesTypes = new Dictionary<string, string>
        {
            { "FontFamily", "String" },
            { "FontSize", "Double" },
            { "FontWeight", "String" },
            { "FontStretch", "String" },
            { "FontStyle", "String" },
        };


        /// <summary>
        /// Returns a new, empty ResourceDictionary on every access, so each GetTheme call builds
        /// into its own root.
        /// </summary>
        private static XElement ResourceDictionaryElement => new XElement(RootNamespace + "ResourceDictionary");

        /// <summary>
        /// Base folder for themes.xml and fragment paths. During a request it is the parent of the
        /// physical folder mapped from the request URL's local path, so a request for /a/b resolves
        /// to the mapped folder of /a. With no HttpContext it falls back to the process working
        /// directory.
        /// </summary>
        private static string WebPhysicalPath
        {
            get
            {
                if (null != HttpContext.Current)
                    return Directory.GetParent(HttpContext.Current.Server.MapPath(HttpContext.Current.Request.Url.LocalPath)).FullName;
                return Directory.GetCurrentDirectory();
            }
        }

        /// <summary>
        /// Returns a Themes element with one Theme child per name. Catalog names come first, with
        /// default-flagged entries moved to the front, followed by the names the theme service
        /// reports for the current user. A name equal to the portal's default theme setting is
        /// placed first in the output instead of being appended.
        /// </summary>
        public static XElement GetAvailableThemes()
        {
            // A missing themes.xml makes XElement.Load throw, so the call fails instead of
            // returning an empty list.
            string portalConfigPath = String.Format("{0}/{1}", WebPhysicalPath, "themes.xml");

            XElement element = new XElement("Themes");
            List<string> themeNames = new List<string>();

            foreach (var theme in XElement.Load(portalConfigPath).Elements())
            {
                // Each catalog child needs a Name attribute; without one, Value is read from a
                // null attribute and throws.
                string themeName = theme.Attribute(NAME_ATTRIBUTE).Value;

                //Get the theme and set it into the theme names array. if it's default, put it in at the 0 index, the rest in the end of the array
                bool isDefault = theme.Attribute(IS_DEFAULT_ATTRIBUTE) != null && Convert.ToBoolean(theme.Attribute(IS_DEFAULT_ATTRIBUTE).Value);

                // Convert.ToBoolean accepts True or False in any letter case but throws on text
                // such as 1. GetThemes reads the same attribute with XmlConvert, which takes only
                // lowercase true/false or 1/0, so only lowercase true and false work in both
                // readers. With several default-flagged entries, the last one read ends up at
                // index 0.
                if (isDefault)
                    themeNames.Insert(0, themeName);
                else
                    themeNames.Add(themeName);
            }

            // The user context scopes which stored theme names and data the service returns.
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            ThemeServiceClient themeClient = new ThemeServiceClient();
            PortalSettingsServiceClient portalSettingsClient = new PortalSettingsServiceClient();

            // Portal-level default name that decides which theme goes first in the result; null
            // means no name is moved.
            string defaultThemeName = portalSettingsClient.GetDefaultTheme();

            // Service names are appended after the catalog names, so catalog themes come first
            // unless the portal default reorders them.
            themeNames.AddRange(themeClient.GetThemeNames(userContext));

            foreach (var themeName in themeNames)
            {
                XElement themeElement = new XElement("Theme");
                themeElement.SetAttributeValue(NAME_ATTRIBUTE, themeName);

                bool isDefault = defaultThemeName != null ? defaultThemeName == themeName : false;

                if (!element.Elements().Contains(themeElement))
                {
                    // A matching name goes to the front; all other names keep the order in which
                    // they were collected.
                    if (isDefault)
                        element.AddFirst(themeElement);
                    else
                        element.Add(themeElement);
                }
            }

            return element;
        }

        /// <summary>
        /// Builds the full XAML ResourceDictionary for a theme name in a fixed sequence. Fragment
        /// resources are collected per category and service data overlays them. Color keys then
        /// spawn S-prefixed solid brushes, and fonts split into property resources and TextBlock
        /// styles. Brush aliases and stored brush mappings copy existing brushes under new keys.
        /// Finally every list is written out, with a Timestamp string placed first. Aliases can
        /// only resolve to brushes added by the earlier steps, so that order matters.
        /// </summary>
        public static XElement GetTheme(string themeName)
        {
            // One list of (key attribute, element) pairs per category. List position sets output
            // order, and a repeated key replaces the element of the existing pair rather than
            // adding another.
            List<Pair> colorAttributes = new List<Pair>(1);
            List<Pair> iconAttributes = new List<Pair>(1);
            List<Pair> gradientAttributes = new List<Pair>(1);
            List<Pair> fontResourceAttributes = new List<Pair>(1);
            List<Pair> fontAttributes = new List<Pair>(1);
            List<Pair> brushAttributes = new List<Pair>(1);
            List<Pair> imageAttributes = new List<Pair>(1);
            List<Pair> shapeAttributes = new List<Pair>(1);
            List<Pair> defaultAttributes = new List<Pair>(1);

            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            ThemeServiceClient themeClient = new ThemeServiceClient();
            ThemeData themeData = null;

            string portalConfigPath = Path.Combine(WebPhysicalPath, "themes.xml");

            // Fresh Theme objects are built from themes.xml on every call, so prepending fragments
            // below changes only this call's copies.
            var themes = GetThemes(portalConfigPath);

            var theme = themes.FirstOrDefault(t => t.Name == themeName);

            //We found a known theme, so we need to use the given fragments and the default fragments
            if (null != theme)
            {
                if (!theme.IsDefault)
                {
                    // The default theme's fragments go ahead of the named theme's own. For a key
                    // present in both, the named theme's element is read later and wins.
                    theme.Fragments.InsertRange(0, themes.FirstOrDefault(t => t.IsDefault).Fragments);
                }
            }
            //We didn't find a known theme, so we should use the default fragments and the data from the database
            else
            {
                // An unknown name renders with the default theme's fragments; the service's stored
                // data for that name then overrides matching keys.
                theme = themes.FirstOrDefault(t => t.IsDefault);
                themeData = themeClient.GetThemeDataByName(userContext, themeName);
            }

            XElement root = ResourceDictionaryElement;
            // Starts null and ends as the newest of the service data timestamp and each fragment
            // file's UTC write time; it feeds the Timestamp resource.
            DateTime? dataTimestamp = null;

            if (themeData != null)
                dataTimestamp = themeData.Timestamp;

            if (theme != null)
            {
                foreach (var fragment in theme.Fragments)
                {
                    string fragmentPhysicalPath = String.Format("{0}/{1}", WebPhysicalPath, fragment.Path);

                    DateTime fragmentFileLastWrite = File.GetLastWriteTimeUtc(fragmentPhysicalPath);
                    // GetValueOrDefault yields DateTime.MinValue while nothing is set, so with no
                    // service data the first fragment sets the value. Example: data at 10:00 and
                    // fragments written at 09:00 and 11:00 end with 11:00.
                    if (fragmentFileLastWrite > dataTimestamp.GetValueOrDefault())
                    {
                        dataTimestamp = File.GetLastWriteTimeUtc(fragmentPhysicalPath);
                    }

                    XElement fragmentElement = XElement.Load(fragmentPhysicalPath);
                    List<Pair> collection = null;

                    // Only these six fragment types are merged here. Brushes and any other type
                    // fall through to the continue below; brush fragments are read later as alias
                    // tables.
                    if (fragment.Type == FragmentType.Colors)
                        collection = colorAttributes;
                    else if (fragment.Type == FragmentType.Icons)
                        collection = iconAttributes;
                    else if (fragment.Type == FragmentType.Gradients)
                        collection = gradientAttributes;
                    else if (fragment.Type == FragmentType.Fonts)
                        collection = fontAttributes;
                    else if (fragment.Type == FragmentType.Shapes)
                        collection = shapeAttributes;
                    else if (fragment.Type == FragmentType.Images)
                        collection = imageAttributes;

                    if (null == collection)
                        continue;

                    // Copies the fragment root's own attributes onto the dictionary root, except
                    // those whose value is one of IgnorableNamespaces. A later fragment overwrites
                    // an earlier value for the same attribute name.
                    foreach (XAttribute attribute in fragmentElement.Attributes().Where(a => !IgnorableNamespaces.Contains(a.Value)))
                    {
                        root.SetAttributeValue(attribute.Name, attribute.Value);
                    }

                    // Each child carrying a Key or x:Key attribute becomes a pair, and its key
                    // text decides whether it joins the category list or replaces an entry.
                    foreach (Pair element in GetKeyedElements(fragmentElement))
                    {
                        var existingItem = collection
                            .FirstOrDefault(delegate (Pair existingPair)
                            {
                                return ((XAttribute) existingPair.First).Value.Equals(((XAttribute)element.First).Value);
                            });

                        // sys:String resources may hold file: references; PatchResourcePath
                        // rewrites them in place to absolute URLs before the element is stored.
                        XName stringName = XName.Get("String", CoreNamespace.NamespaceName);
                        if (((XElement)element.Second).Name.Equals(stringName))
                        {
                            PatchResourcePath(theme, fragment.Path, (XElement)element.Second);
                        }

                        // The first occurrence of a key fixes its position; an overriding fragment
                        // only swaps the element, keeping the original order.
                        if (null == existingItem)
                        {
                            collection.Add(element);
                        }
                        else
                        {
                            existingItem.Second = element.Second;
                        }
                    }
                }
            }

            if (null != themeData)
            {
                // Create DATABASE items.
                foreach (var themeColor in themeData.Colors)
                {
                    // A stored color replaces the fragment element with the same key, or is
                    // appended as a new Color resource when no such key exists.
                    var correspondingColorResources = colorAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeColor.Name);
                    if(correspondingColorResources.Count() == 0)
                    {
                        var newColor = new Pair()
                        {
                            First = GetAttributeForKey(themeColor.Name),
                            Second = GetElementForThemeColor(themeColor)
                        };
                        colorAttributes.Add(newColor);
                    }
                    else
                    {
                        var existingColor = correspondingColorResources.FirstOrDefault();
                        existingColor.Second = GetElementForThemeColor(themeColor);
                    }

                }
                foreach (var themeGradient in themeData.Gradients)
                {
                    // Stored gradients follow the same replace-or-append rule as colors, using the
                    // element GetElementForThemeGradient builds.
                    var correspondingResources = gradientAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeGradient.Name);
                    if (correspondingResources.Count() == 0)
                    {
                        var newGrad = new Pair()
                        {
                            First = GetAttributeForKey(themeGradient.Name),
                            Second = GetElementForThemeGradient(themeGradient)
                        };
                        gradientAttributes.Add(newGrad);
                    }
                    else
                    {
                        var existingGradient = correspondingResources.FirstOrDefault();
                        existingGradient.Second = GetElementForThemeGradient(themeGradient);
                    }
                    
                            
                }
                foreach (var themeFont in themeData.Fonts)
                {
                    // Stored fonts only replace fonts already declared by a fragment; a stored
                    // font whose name matches no fragment key is not emitted.
                    var correspondingRes = fontAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeFont.Name)
                        .FirstOrDefault();
                    if (correspondingRes != null)
                    {
                        correspondingRes.Second = GetElementForThemeFont(themeFont);
                    }
                }
                // A null Images list counts as empty. Each stored image becomes a sys:String
                // holding its Id, replacing or joining the image list by name.
                foreach (var themeImage in themeData.Images ?? new ThemeImage[0])
                {
                    var correspondingImageResources = imageAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeImage.Name);
                    if (correspondingImageResources.Count() == 0)
                    {
                        var newImage = new Pair()
                        {
                            First = GetAttributeForKey(themeImage.Name),
                            Second = GetElementForThemeImage(themeImage)
                        };
                        imageAttributes.Add(newImage);
                    }
                    else
                    {
                        var existingImage = correspondingImageResources.FirstOrDefault();
                        existingImage.Second = GetElementForThemeImage(themeImage);
                    }

                }
                foreach (var themeDefault in themeData.Defaults ?? new ThemeDefault[0])
                {
                    // Stored defaults are matched against the shape list: a matching key has its
                    // element replaced there, while an unmatched one goes into defaultAttributes,
                    // which is written after images.
                    var correspondingResource = shapeAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeDefault.Name);
                    if (correspondingResource.Count() == 0)
                    {
                        var newDefault = new Pair()
                        {
                            First = GetAttributeForKey(themeDefault.Name),
                            Second = GetElementForThemeDefault(themeDefault)
                        };
                        defaultAttributes.Add(newDefault);
                    }
                    else
                    {
                        var existingDefault = correspondingResource.FirstOrDefault();
                        existingDefault.Second = GetElementForThemeDefault(themeDefault);
                    }
                }
            }

            // Every color whose key contains a dash adds a SolidColorBrush to the gradient list,
            // keyed S plus the text from the dash on and bound to the color by StaticResource. For
            // example, C-Debug yields S-Debug, and keys without a dash add nothing. These brushes
            // are what the C-to-S alias lookups below find.
            foreach (Pair colorPair in colorAttributes)
            {
                XElement solidColorBrush = GetSolidColorBrush((XElement)colorPair.Second);
                if (solidColorBrush != null)
                {
                    gradientAttributes.Add(new Pair
                    {
                        First = solidColorBrush.Attribute(KeyNamespace + KEY_ATTRIBUTE),
                        Second = solidColorBrush
                    });
                }
            }

            // Font property resources are sys elements, so the root needs the sys prefix declared
            // once any font exists.
            if (fontAttributes.Count > 0)
            {
                if (!root.Attributes().Contains(CoreNamespaceAttribute))
                    root.SetAttributeValue(CoreNamespaceAttribute.Name, CoreNamespaceAttribute.Value);
            }
            // Each font expands into per-property resources and, if flagged, a TextBlock Style. A
            // later font producing the same key replaces the earlier element in place.
            foreach (Pair fontPair in fontAttributes)
            {
                XElement fontElement = fontPair.Second as XElement;

                XElement[] fontDescriptionElements = GenerateFontElements(fontElement);
                // Null unless the font has an unqualified Key and GenerateTextBlock set to true.
                XElement fontStyle = GetFontStyle(fontPair.Second as XElement);

                foreach (XElement fontDescriptionElement in fontDescriptionElements)
                {
                    var key = fontDescriptionElement.Attribute(KeyNamespace + KEY_ATTRIBUTE).Value;

                    var existingItem = fontResourceAttributes
                        .Where(
                            delegate (Pair existingPair)
                            {
                                return ((XAttribute) existingPair.First).Value == key;
                            })
                        .FirstOrDefault();

                    if (existingItem == null)
                    {
                        existingItem = new Pair
                        {
                            First = fontDescriptionElement.Attribute(KeyNamespace + KEY_ATTRIBUTE),
                            Second = fontDescriptionElement
                        };
                        fontResourceAttributes.Add(existingItem);
                    }
                    else
                    {
                        existingItem.Second = fontDescriptionElement;
                    }
                }
                if (fontStyle != null)
                {
                    var key = fontStyle.Attribute(KeyNamespace + KEY_ATTRIBUTE).Value;
                    var existingItem = shapeAttributes
                        .Where(
                            delegate (Pair existingPair)
                            {
                                return ((XAttribute)existingPair.First).Value == key;
                            })
                        .FirstOrDefault();

                    if (existingItem == null)
                    {
                        existingItem = new Pair
                        {
                            First = fontStyle.Attribute(KeyNamespace + KEY_ATTRIBUTE),
                            Second = fontStyle
                        };
                        // A new style goes to index 0 of the shape list, so generated styles are
                        // written ahead of fragment shapes and in reverse font order.
                        shapeAttributes.Insert(0, existingItem);
                    }
                    else
                    {
                        existingItem.Second = fontStyle;
                    }
                }
            }

            if (theme != null)
            {
                // Brush fragments are read as alias tables rather than resources: each alias key
                // receives a copy of a brush already built above.
                foreach (var fragment in theme.Fragments.Where(f => f.Type == FragmentType.Brushes))
                {
                    var aliases = GetAliases(fragment);

                    foreach (var alias in aliases)
                    {
                        string key = alias.Value;

                        // Brushes of type Solid always want to map to S-class brushes
                        if (key.StartsWith("C"))
                            key = "S" + key.Substring(1);

                        // The search covers gradients, solid brushes and earlier aliases; an alias
                        // whose target is absent is dropped silently. Example: an alias with value
                        // C-Debug resolves to S-Debug.
                        var pair = gradientAttributes.FirstOrDefault(p => ((XAttribute)p.First).Value.Equals(key));

                        if (pair != null)
                        {
                            // Copy a color/gradient mapping/alias to a brush
                            var replica = new XElement((XElement)pair.Second);
                            // The XElement copy constructor makes a deep copy, so renaming its
                            // x:Key leaves the source brush intact, and both are written out.
                            var brushPair = new Pair
                            {
                                First = GetAttributeForKey(alias.Key),
                                Second = replica
                            };

                            // Change key name
                            var keyAttribute = replica.Attribute(KeyNamespace + KEY_ATTRIBUTE);
                            // The copied element must carry x:Key in KeyNamespace for this rename;
                            // the pair's own key attribute was created separately above.
                            keyAttribute.Value = alias.Key;

                            // Appending to the list being searched lets a later alias point at an
                            // earlier alias's key.
                            gradientAttributes.Add(brushPair);
                        }
                    }
                }
            }


            #region ThemeDefinition overrides
            // analyze the theme brushes to see if we can create gradient fragments on the fly
            if (null != themeData)
            {
                foreach (var brush in themeData.Brushes)
                {
                    // Stored brushes map a Category.Control.Property key, e.g.
                    // Forms.Wrapper.Background, to a copy of the brush named by Color (with C
                    // mapped to S as above) or, when Color is null, by Gradient.
                    string mappingKeyString = String.Format("{0}.{1}.{2}", brush.Category, brush.Control, brush.Property);
                    // figure out where to add the alias
                    // first, check if a color theme fragment contains a color alias to the current color
                    Pair pair = null;
                    string key = null;
                    if (null != brush.Color)
                    {
                        key = brush.Color;
                        if (key.StartsWith("C"))
                            key = "S" + key.Substring(1);
                        pair = gradientAttributes.Where(p => ((XAttribute)p.First).Value.Equals(key))
                            .FirstOrDefault();
                    }
                    else if (null != brush.Gradient)
                    {
                        key = brush.Gradient;
                        pair = gradientAttributes.Where(p => ((XAttribute)p.First).Value.Equals(key))
                            .FirstOrDefault();
                    }
                    // if we found something, create a new item, or join to an existing item
                    if (null != pair)
                    {
                        XAttribute atr = new XAttribute(KEY_ATTRIBUTE, mappingKeyString);
                        var replica = new XElement((XElement)pair.Second);

                        // Change key name
                        var keyAttribute = replica.Attribute(KeyNamespace + KEY_ATTRIBUTE);
                        keyAttribute.Value = mappingKeyString;

                        // Add the new element so it gets written back
                        var existingPair = gradientAttributes.Where(p => ((XAttribute)p.First).Value.Equals(mappingKeyString)).FirstOrDefault();
                        // A mapping key already present, for instance from a brush alias, has its
                        // element replaced; otherwise the copy is appended with an unqualified Key
                        // attribute as the pair's key.
                        if (null != existingPair)
                            existingPair.Second = replica;
                        else
                            gradientAttributes.Add(new Pair { First = atr, Second = replica });
                    }
                }
            }


            #endregion
            // assembly the changes
            foreach (Pair pair in colorAttributes)
            {
                // Output order is colors, icons, gradients with all generated brushes, font
                // property resources, styles and shapes, images, then unmatched defaults, each
                // list in order of first appearance.
                root.Add(pair.Second);
            }
            foreach (Pair pair in iconAttributes)
            {
                root.Add(pair.Second);
            }
            foreach (Pair pair in gradientAttributes)
            {
                root.Add(pair.Second);
            }
            foreach (Pair pair in fontResourceAttributes)
            {
                root.Add(pair.Second);
            }
            foreach (Pair pair in shapeAttributes)
            {
                root.Add(pair.Second);
            }
            foreach (Pair pair in imageAttributes)
            {
                root.Add(pair.Second);
            }
            foreach (Pair pair in defaultAttributes)
            {
                root.Add(pair.Second);
            }
            
            // The Timestamp resource is inserted as the first child after everything else has been
            // added.
            root.AddFirst(GenerateThemeTimestamp(dataTimestamp));
            return root;
        }

        /// <summary>
        /// Computes the same newest-of-data-and-fragment timestamp as GetTheme without building any
        /// resources, formatted like the Timestamp resource GetTheme writes. It returns
        /// DateTime.MinValue text when there is no data and no fragment. Its resolution steps
        /// mirror GetTheme's and must stay identical for the two values to match.
        /// </summary>
        public static string GetThemeTimestamp(string themeName)
        {
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            ThemeServiceClient themeClient = new ThemeServiceClient();
            ThemeData themeData = null;
            string portalConfigPath = Path.Combine(WebPhysicalPath, "themes.xml");
            var themes = GetThemes(portalConfigPath);
            var theme = themes.FirstOrDefault(t => t.Name == themeName);

            //We found a known theme, so we need to use the given fragments and the default fragments
            if (null != theme)
            {
                if (!theme.IsDefault)
                {
                    theme.Fragments.InsertRange(0, themes.FirstOrDefault(t => t.IsDefault).Fragments);
                }
            }
            //We didn't find a known theme, so we should use the default fragments and the data from the database
            else
            {
                theme = themes.FirstOrDefault(t => t.IsDefault);
                // As in GetTheme, only a name missing from the catalog triggers a service lookup.
                themeData = themeClient.GetThemeDataByName(userContext, themeName);
            }

            DateTime? dataTimestamp = null;

            if (themeData != null)
                dataTimestamp = themeData.Timestamp;

            if (theme != null)
            {
                foreach (var fragment in theme.Fragments)
                {
                    string fragmentPhysicalPath = String.Format("{0}/{1}", WebPhysicalPath, fragment.Path);

                    DateTime fragmentFileLastWrite = File.GetLastWriteTimeUtc(fragmentPhysicalPath);
                    if (fragmentFileLastWrite > dataTimestamp.GetValueOrDefault())
                    {
                        dataTimestamp = File.GetLastWriteTimeUtc(fragmentPhysicalPath);
                    }
                }
            }

            return dataTimestamp.GetValueOrDefault().ToString();
        }

        /// <summary>
        /// Builds an editable Theme document rather than a resource dictionary. Only fragments
        /// flagged UseInDefinition contribute. Brushes and Shapes fragments are kept as plain
        /// lists, file: references stay unpatched, and no solid-brush, font or alias expansion
        /// happens. Results are grouped into one child per category named after its FragmentType,
        /// with shapes under Defaults.
        /// </summary>
        public static XElement GetThemeDefinition(string themeName)
        {
            List<Pair> colorAttributes = new List<Pair>();
            List<Pair> iconAttributes = new List<Pair>();
            List<Pair> gradientAttributes = new List<Pair>();
            List<Pair> fontAttributes = new List<Pair>();
            List<Pair> brushAttributes = new List<Pair>();
            List<Pair> imageAttributes = new List<Pair>();
            List<Pair> shapeAttributes = new List<Pair>();

            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            ThemeServiceClient themeClient = new ThemeServiceClient();
            ThemeData themeData = null;

            string portalConfigPath = Path.Combine(WebPhysicalPath, "themes.xml");

            var themes = GetThemes(portalConfigPath);

            var theme = themes.FirstOrDefault(t => t.Name == themeName);

            //We found a known theme, so we need to use the given fragments and the default fragments
            if (null != theme)
            {
                if (!theme.IsDefault)
                {
                    theme.Fragments.InsertRange(0, themes.FirstOrDefault(t => t.IsDefault).Fragments);
                }
            }
            //We didn't find a known theme, so we should use the default fragments and the data from the database
            else
            {
                theme = themes.FirstOrDefault(t => t.IsDefault);
                themeData = themeClient.GetThemeDataByName(userContext, themeName);
            }

            XElement root = new XElement(RootNamespace + "Theme");

            root.Add(ThemesNamespaceAttribute);

            if (theme != null)
            {
                // UseInThemeDefinition comes from the fragment's UseInDefinition attribute and is
                // false when that attribute is absent.
                foreach (var fragment in theme.Fragments.Where(f => f.UseInThemeDefinition == true))
                {
                    List<Pair> attributeList = null;

                    // Unlike GetTheme, Brushes and Shapes fragments are collected here; other
                    // types are skipped.
                    if (fragment.Type == FragmentType.Colors)
                        attributeList = colorAttributes;
                    else if (fragment.Type == FragmentType.Icons)
                        attributeList = iconAttributes;
                    else if (fragment.Type == FragmentType.Gradients)
                        attributeList = gradientAttributes;
                    else if (fragment.Type == FragmentType.Fonts)
                        attributeList = fontAttributes;
                    else if (fragment.Type == FragmentType.Brushes)
                        attributeList = brushAttributes;
                    else if (fragment.Type == FragmentType.Images)
                        attributeList = imageAttributes;
                    else if (fragment.Type == FragmentType.Shapes)
                        attributeList = shapeAttributes;

                    if (null == attributeList)
                        continue;

                    string fragmentPhysicalPath = String.Format("{0}/{1}", WebPhysicalPath, fragment.Path);
                    XElement fragmentElement = XElement.Load(fragmentPhysicalPath);

                    foreach (XAttribute attribute in fragmentElement.Attributes().Where(a => !IgnorableNamespaces.Contains(a.Value)))
                    {
                        root.SetAttributeValue(attribute.Name, attribute.Value); // NOTE: Colors are root level elements, right now (can change).
                    }

                    // Same key-based merge as GetTheme: the first occurrence keeps its position
                    // and later ones swap the element.
                    foreach (Pair element in GetKeyedElements(fragmentElement))
                    {
                        var existingItem = attributeList
                            .FirstOrDefault(delegate (Pair existingPair)
                            {
                                return ((XAttribute)existingPair.First).Value.Equals(((XAttribute)element.First).Value);
                            });

                        if (null == existingItem)
                        {
                            attributeList.Add(element);
                        }
                        else
                        {
                            existingItem.Second = element.Second;
                        }
                    }
                }
            }

            // Service data overlays entries by key name, and each stored list that is null is
            // treated as empty here.
            if (null != themeData)
            {
                // Create DATABASE items.
                foreach (var themeColor in themeData.Colors ?? new ThemeColor[0])
                {
                    var correspondingColorResources = colorAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeColor.Name);
                    if (correspondingColorResources.Count() == 0)
                    {
                        var newColor = new Pair()
                        {
                            First = GetAttributeForKey(themeColor.Name),
                            Second = GetElementForThemeColor(themeColor)
                        };
                        colorAttributes.Add(newColor);
                    }
                    else
                    {
                        var existingColor = correspondingColorResources.FirstOrDefault();
                        existingColor.Second = GetElementForThemeColor(themeColor);
                    }
                }
                foreach (var themeGradient in themeData.Gradients ?? new ThemeGradient[0])
                {
                    var correspondingGradientResources = gradientAttributes
                            .Where(pair => ((XAttribute)pair.First).Value == themeGradient.Name);

                    if (correspondingGradientResources.Count() == 0)
                    {
                        var newGrad = new Pair()
                        {
                            First = GetAttributeForKey(themeGradient.Name),
                            Second = GetElementForThemeGradient(themeGradient)
                        };
                        gradientAttributes.Add(newGrad);
                    }
                    else
                    {
                        var existingGradient = correspondingGradientResources.FirstOrDefault();
                        existingGradient.Second = GetElementForThemeGradient(themeGradient);
                    }
                }
                foreach (var themeFont in themeData.Fonts ?? new ThemeFont[0])
                {
                    // Fonts only replace entries a fragment already declared; unmatched stored
                    // fonts are dropped.
                    var existingFont = fontAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeFont.Name)
                        .FirstOrDefault();

                    if (existingFont != null)
                    {
                        existingFont.Second = GetElementForThemeFont(themeFont);
                    }
                }
                foreach (var themeBrush in themeData.Brushes ?? new ThemeBrush[0])
                {
                    // A stored brush replaces a Brush entry keyed Category.Control.Property only
                    // when a brush fragment already declares that key; other stored brushes are
                    // dropped.
                    string mappingKeyString = String.Format("{0}.{1}.{2}", themeBrush.Category, themeBrush.Control, themeBrush.Property);

                    var existingItem = brushAttributes
                    .Where(p => ((XAttribute)p.First).Value.Equals(mappingKeyString))
                    .FirstOrDefault();

                    if (existingItem != null)
                    {
                        existingItem.Second = GetElementForThemeBrush(themeBrush);
                    }
                }
                foreach (var themeImage in themeData.Images ?? new ThemeImage[0])
                {
                    var correspondingImageResources = imageAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeImage.Name);
                    if (correspondingImageResources.Count() == 0)
                    {
                        var newImage = new Pair()
                        {
                            First = GetAttributeForKey(themeImage.Name),
                            Second = GetElementForThemeImage(themeImage)
                        };
                        imageAttributes.Add(newImage);
                    }
                    else
                    {
                        var existingImage = correspondingImageResources.FirstOrDefault();
                        existingImage.Second = GetElementForThemeImage(themeImage);
                    }
                }
                foreach (var themeDefault in themeData.Defaults ?? new ThemeDefault[0])
                {
                    // Unlike GetTheme, stored defaults are both matched and appended in the shape
                    // list, so they all land in the Defaults group.
                    var correspondingDefaultResource = shapeAttributes
                        .Where(pair => ((XAttribute)pair.First).Value == themeDefault.Name);
                    if (correspondingDefaultResource.Count() == 0)
                    {
                        var newDefault = new Pair()
                        {
                            First = GetAttributeForKey(themeDefault.Name),
                            Second = GetElementForThemeDefault(themeDefault)
                        };
                        shapeAttributes.Add(newDefault);
                    }
                    else
                    {
                        var existingDefault = correspondingDefaultResource.FirstOrDefault();
                        existingDefault.Second = GetElementForThemeDefault(themeDefault);
                    }
                }
            }

            // assembly the changes
            if (colorAttributes.Count > 0)
            {
                // Each non-empty category becomes a child named after its FragmentType value;
                // empty categories produce no element.
                XElement colors = new XElement(RootNamespace + FragmentType.Colors.ToString());
                foreach (Pair pair in colorAttributes)
                {
                    colors.Add(pair.Second);
                }
                root.Add(colors);
            }
            if (iconAttributes.Count > 0)
            {
                XElement icons = new XElement(RootNamespace + FragmentType.Icons.ToString());
                foreach (Pair pair in iconAttributes)
                {
                    icons.Add(pair.Second);
                }
                root.Add(icons);
            }
            if (gradientAttributes.Count > 0)
            {
                XElement gradients = new XElement(RootNamespace + FragmentType.Gradients.ToString());
                foreach (Pair pair in gradientAttributes)
                {
                    gradients.Add(pair.Second);
                }
                root.Add(gradients);
            }
            if (fontAttributes.Count > 0)
            {
                XElement fonts = new XElement(RootNamespace + FragmentType.Fonts.ToString());
                foreach (Pair pair in fontAttributes)
                {
                    fonts.Add(pair.Second);
                }
                root.Add(fonts);
            }
            if (brushAttributes.Count > 0)
            {
                XElement brushes = new XElement(RootNamespace + FragmentType.Brushes.ToString());
                foreach (Pair pair in brushAttributes)
                {
                    brushes.Add(pair.Second);
                }
                root.Add(brushes);
            }
            if (imageAttributes.Count > 0)
            {
                XElement images = new XElement(RootNamespace + FragmentType.Images.ToString());
                foreach (Pair pair in imageAttributes)
                {
                    images.Add(pair.Second);
                }
                root.Add(images);
            }
            if (shapeAttributes.Count > 0)
            {
                // Shape resources and stored defaults share one group named Defaults.
                XElement defaults = new XElement(RootNamespace + "Defaults");
                foreach (Pair pair in shapeAttributes)
                {
                    defaults.Add(pair.Second);
                }
                root.Add(defaults);
            }

            return root;
        }

        /// <summary>
        /// Resolves a resource key to a URL, using the given folder instead of WebPhysicalPath for
        /// themes.xml and fragment files. Only Icons fragments of the first default theme flagged
        /// UseInDefinition are searched. The first element with the key is returned after
        /// PatchResourcePath rewrites a file: value to an absolute URL, or to empty text when no
        /// file exists. Returns null when no key matches.
        /// </summary>
        public static string GetThemeResourceUrl(string themePath, string resourceKey)
        {
            // API for Portal to use, to get the Real url from a resourceKey
            string portalConfigPath = Path.Combine(themePath, "themes.xml");
            
            var themes = GetThemes(portalConfigPath);
            var theme = themes.FirstOrDefault(t => t.IsDefault);

            if (null != theme)
            {
                // find image resources here
                foreach (var fragment in theme.Fragments.Where(f => f.UseInThemeDefinition == true && f.Type == FragmentType.Icons))
                {
                    string fragmentPhysicalPath = String.Format("{0}/{1}", themePath, fragment.Path);

                    XElement fragmentElement = XElement.Load(fragmentPhysicalPath);
                    foreach (Pair element in GetKeyedElements(fragmentElement))
                    {
                        if (((XAttribute)element.First).Value.Equals(resourceKey))
                        {
                            // The patch builds the URL from HttpContext.Current, so a file: value
                            // needs a request in progress; other values come back unchanged.
                            PatchResourcePath(theme, fragment.Path, (XElement)element.Second, themePath);
                            return ((XElement) element.Second).Value;
                        }
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Reads each child of the catalog root into a Theme. IsDefault uses XmlConvert, which
        /// accepts true, false, 1 and 0 but throws on True. Nothing limits the catalog to one
        /// default; callers take the first IsDefault entry.
        /// </summary>
        private static List<Theme> GetThemes(string themeFilePath)
        {
            List<Theme> result = new List<Theme>(1);

            foreach (var themeElement in XElement.Load(themeFilePath).Elements())
            {
                result.Add(new Theme
                {
                    Name = themeElement.Attribute(NAME_ATTRIBUTE) != null ? themeElement.Attribute(NAME_ATTRIBUTE).Value : null,
                    Path = themeElement.Attribute(PATH_ATTRIBUTE) != null ? themeElement.Attribute(PATH_ATTRIBUTE).Value : null,
                    IsDefault = themeElement.Attribute(IS_DEFAULT_ATTRIBUTE) != null ? XmlConvert.ToBoolean(themeElement.Attribute(IS_DEFAULT_ATTRIBUTE).Value) : false,
                    Fragments = new List<Fragment>(GetFragmentsFromThemeElement(themeElement)),
                });
            }

            return result;
        }

        /// <summary>
        /// Fragments are the grandchildren of a theme element, one grouping level down. Each path
        /// is the theme's Path joined with the fragment's Path, so both attributes are required.
        /// Type is parsed case-insensitively into FragmentType, and an unknown name throws.
        /// </summary>
        private static IEnumerable<Fragment> GetFragmentsFromThemeElement(XElement themeElement)
        {
            var result = new List<Fragment>();

            foreach (var fragmentElement in themeElement.Elements().Elements())
            {
                result.Add(new Fragment
                {
                    Path = Path.Combine(themeElement.Attribute(PATH_ATTRIBUTE).Value, fragmentElement.Attribute(PATH_ATTRIBUTE).Value),
                    Type = (FragmentType)Enum.Parse(typeof(FragmentType), fragmentElement.Attribute(TYPE_ATTRIBUTE).Value, true),
                    Name = fragmentElement.Attribute(NAME_ATTRIBUTE) == null ? null : fragmentElement.Attribute(NAME_ATTRIBUTE).Value,
                    DependsOn = fragmentElement.Attribute(DEPENDS_ON_ATTRIBUTE) == null ? null : fragmentElement.Attribute(DEPENDS_ON_ATTRIBUTE).Value,
                    UseInThemeDefinition = fragmentElement.Attribute(USE_IN_DEFINITION_ATTRIBUTE) != null ? XmlConvert.ToBoolean(fragmentElement.Attribute(USE_IN_DEFINITION_ATTRIBUTE).Value) : false,
                });
            }

            return result;
        }

        /// <summary>
        /// Visits only direct children. For each one, it picks the first attribute whose local name
        /// is key in any letter case and any namespace, so Key and x:Key both qualify.
        /// </summary>
        private static IEnumerable<Pair> GetKeyedElements(XElement root)
        {
            // This function 'yields' a sequence of pairs that reference key attributes (keys before the elements)
            foreach (var element in root.Elements())
            {
                var keyAttribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName.ToLower() == "key");

                if (null == keyAttribute)
                {
                    continue;
                }

                yield return new Pair(keyAttribute, element);
            }
        }

        /// <summary>
        /// Loads a Brushes fragment and maps each child's Key to its Value. Every child needs both
        /// unqualified attributes, and a repeated Key makes Dictionary.Add throw.
        /// </summary>
        private static IDictionary<string, string> GetAliases(Fragment fragment)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            string brushFragmentPhysicalPath = String.Format("{0}/{1}", WebPhysicalPath, fragment.Path);

            XElement brushFragmentElement = XElement.Load(brushFragmentPhysicalPath);

            foreach (var element in brushFragmentElement.Elements())
            {
                result.Add(element.Attribute(KEY_ATTRIBUTE).Value, element.Attribute(VALUE_ATTRIBUTE).Value);
            }

            return result;
        }

        /// <summary>
        /// Rewrites a file: value into an absolute URL on the current request's scheme and host.
        /// The file is looked for first under the theme's folder, then under the fragment file's
        /// folder, and the matching folder plus file name is joined to the application path. If
        /// neither exists, the value becomes empty. Example: theme path T, fragment T/icons/a.xaml
        /// and value file:img/x.png check T/img/x.png, then T/icons/img/x.png.
        /// </summary>
        private static void PatchResourcePath(Theme theme, string path, XElement element, string serverPath = null)
        {
            if (String.IsNullOrEmpty(path))
                return;

            if (null == element)
                return;

            if (null == element.Value)
                return;

            if (!element.Value.StartsWith("file:"))
                return;

            // serverPath lets GetThemeResourceUrl check files under its own folder; other callers
            // check under WebPhysicalPath.
            if (String.IsNullOrEmpty(serverPath))
                serverPath = WebPhysicalPath;

            string fileValue = element.Value.Replace("file:", String.Empty);
            string fragmentDirectory = Path.GetDirectoryName(path);
            string themeDirectory = theme.Path;

            string fragmentLocatedFilePath = Path.Combine(Path.Combine(serverPath, fragmentDirectory), fileValue);
            string themeLocatedFilePath = Path.Combine(Path.Combine(serverPath, themeDirectory), fileValue);

            // Keeps only scheme, host and port of the current request URL; the path is set below
            // from whichever folder matched.
            UriBuilder builder = new UriBuilder(HttpContext.Current.Request.Url.GetComponents(
                        UriComponents.SchemeAndServer,
                        UriFormat.Unescaped));

            // The theme folder is checked before the fragment folder, so a file present in both
            // resolves to the theme copy.
            if (File.Exists(themeLocatedFilePath))
            {
                builder.Path = Path.Combine(HttpContext.Current.Request.ApplicationPath, themeDirectory);
                builder.Path = Path.Combine(builder.Path, fileValue);

                element.Value = builder.Uri.AbsoluteUri;
            }
            else if (File.Exists(fragmentLocatedFilePath))
            {
                builder.Path = Path.Combine(HttpContext.Current.Request.ApplicationPath, fragmentDirectory);
                builder.Path = Path.Combine(builder.Path, fileValue);

                element.Value = builder.Uri.AbsoluteUri;
            }
            else
            {
                element.Value = String.Empty;
            }
        }

        /// <summary>
        /// Every generated resource key is an x:Key attribute in KeyNamespace.
        /// </summary>
        private static XAttribute GetAttributeForKey(string keyName)
        {
            return new XAttribute(KeyNamespace + KEY_ATTRIBUTE, keyName);
        }

        /// <summary>
        /// The stored color text becomes the element content of a Color resource.
        /// </summary>
        private static XElement GetElementForThemeColor(ThemeColor themeColor)
        {
            return new XElement(RootNamespace + "Color",
                GetAttributeForKey(themeColor.Name),
                themeColor.Color);
        }

        /// <summary>
        /// Image resources are sys:String elements whose text is the stored image Id.
        /// </summary>
        private static XElement GetElementForThemeImage(ThemeImage themeImage)
        {
            return new XElement(CoreNamespace + "String",
                GetAttributeForKey(themeImage.Name),
                themeImage.Id);
        }

        /// <summary>
        /// Stored defaults become sys:Double resources with the stored value as text.
        /// </summary>
        private static XElement GetElementForThemeDefault(ThemeDefault themeDefault)
        {
            return new XElement(CoreNamespace + "Double",
                GetAttributeForKey(themeDefault.Name),
                themeDefault.Value);
        }

        /// <summary>
        /// Linear gradients carry start and end points plus one GradientStop per stored stop, and
        /// solid types carry only Color. Any other type returns null, which leaves a null element
        /// in the pair.
        /// </summary>
        private static XElement GetElementForThemeGradient(ThemeGradient themeGradient)
        {
            // <LinearGradientBrush x:Key="CD++.DefaultControlBackground" StartPoint="0.5, 0" EndPoint="0.5, 1">
            //  <GradientStop Offset="0" Color="#FFC3C3C3"/>
            //  <GradientStop Offset="1" Color="#FF8C8C8C"/>
            // </LinearGradientBrush>
            if (themeGradient.GradientType == ThemeGradientType.LinearGradient)
            {
                return new XElement(RootNamespace + "LinearGradientBrush",
                    GetAttributeForKey(themeGradient.Name),
                    new XAttribute("StartPoint", themeGradient.StartPoint),
                    new XAttribute("EndPoint", themeGradient.EndPoint),
                    themeGradient.GetElementForThemeGradientBreak());
            }
            else if (themeGradient.GradientType == ThemeGradientType.SolidColor)
            {
                return new XElement(RootNamespace + "SolidColorBrush",
                    GetAttributeForKey(themeGradient.Name),
                    new XAttribute("Color", themeGradient.Color));
            }
            return null;
        }
        /// <summary>
        /// Returns null for keys without a dash. Otherwise the text from the dash on is kept:
        /// C-Debug gives S-Debug with Color {StaticResource C-Debug}. The color element needs x:Key
        /// in KeyNamespace.
        /// </summary>
        private static XElement GetSolidColorBrush(XElement color)
        {
            var colorKey = color.Attribute(KeyNamespace + KEY_ATTRIBUTE).Value;
            if (colorKey.IndexOf("-") == -1)
                return null;
            var newKey = $"S{colorKey.Substring(colorKey.IndexOf("-"))}";
            // <SolidColorBrush x:Key="S-Debug" Color="{StaticResource CWhite}"/>
            return new XElement(RootNamespace + "SolidColorBrush",
                GetAttributeForKey(newKey),
                new XAttribute("Color", $"{{StaticResource {colorKey}}}"));
        }
        /// <summary>
        /// Extension method yielding one GradientStop per stored stop in stored order, enumerated
        /// when the owning XElement consumes its content.
        /// </summary>
        private static IEnumerable<XElement> GetElementForThemeGradientBreak(this ThemeGradient themeGradient)
        {
            foreach (var gradient in themeGradient.Gradients)
            {
                // <GradientStop Offset="0" Color="#FFC3C3C3"/>
                // <GradientStop Offset="1" Color="#FF8C8C8C"/>
                yield return new XElement(RootNamespace + "GradientStop",
                    new XAttribute("Offset", gradient.Offset),
                    new XAttribute("Color", gradient.Color));
            }
        }

        /// <summary>
        /// Produces a Font element with an unqualified Key, which is the form GenerateFontElements
        /// and GetFontStyle look for. Bold and Italic become FontWeight and FontStyle values, and a
        /// null Stretch becomes Normal.
        /// </summary>
        private static XElement GetElementForThemeFont(ThemeFont themeFont)
        {
            var element = new XElement(RootNamespace + "Font",
                new XAttribute(KEY_ATTRIBUTE, themeFont.Name),
                new XAttribute("FontFamily", themeFont.FontName));
            element.Add(new XAttribute("FontSize", themeFont.Size));
            element.Add(new XAttribute("FontWeight", themeFont.Bold ? "Bold" : "Normal"));
            element.Add(new XAttribute("FontStyle", themeFont.Italic ? "Italic" : "Normal"));
            element.Add(new XAttribute("FontStretch", themeFont.Stretch != null ? themeFont.Stretch : "Normal"));

            // Labels also request a TextBlock style and add only values that differ from unset:
            // NaN sizes, blank strings, Opacity 1, Cursor Arrow and TextTrimming None are left
            // out.
            if (themeFont is ThemeLabel)
            {
                element.Add(new XAttribute(GENERATE_TEXT_BLOCK_ATTRIBUTE, true));

                var themeLabel = (ThemeLabel)themeFont;

                if (!Double.IsNaN(themeLabel.Width))
                    element.Add(new XAttribute("Width", themeLabel.Width));
                if (!Double.IsNaN(themeLabel.Height))
                    element.Add(new XAttribute("Height", themeLabel.Height));
                if (!String.IsNullOrWhiteSpace(themeLabel.Visibility))
                    element.Add(new XAttribute("Visibility", themeLabel.Visibility));
                if (themeLabel.Opacity != 1.0d)
                    element.Add(new XAttribute("Opacity", themeLabel.Opacity));
                if (!String.IsNullOrWhiteSpace(themeLabel.Cursor) && themeLabel.Cursor != "Arrow")
                    element.Add(new XAttribute("Cursor", themeLabel.Cursor));
                if (!String.IsNullOrWhiteSpace(themeLabel.Foreground))
                    element.Add(new XAttribute("Foreground", themeLabel.Foreground));
                if (!Double.IsNaN(themeLabel.LineHeight))
                    element.Add(new XAttribute("LineHeight", themeLabel.LineHeight));
                if (!String.IsNullOrWhiteSpace(themeLabel.Text))
                    element.Add(new XAttribute("Text", themeLabel.Text));
                // The flag is written as the value Underline rather than true.
                if (themeLabel.Underlined)
                    element.Add(new XAttribute("Underlined", "Underline"));
                if (!String.IsNullOrWhiteSpace(themeLabel.TextWrapping))
                    element.Add(new XAttribute("TextWrapping", themeLabel.TextWrapping));
                if (!String.IsNullOrWhiteSpace(themeLabel.TextAlignment))
                    element.Add(new XAttribute("TextAlignment", themeLabel.TextAlignment));
                if (!String.IsNullOrWhiteSpace(themeLabel.TextTrimming) && themeLabel.TextTrimming != "None")
                    element.Add(new XAttribute("TextTrimming", themeLabel.TextTrimming));
                if (!String.IsNullOrWhiteSpace(themeLabel.VerticalAlignment))
                    element.Add(new XAttribute("VerticalAlignment", themeLabel.VerticalAlignment));
                if (!String.IsNullOrWhiteSpace(themeLabel.HorizontalAlignment))
                    element.Add(new XAttribute("HorizontalAlignment", themeLabel.HorizontalAlignment));
            }

            return element;
        }

        /// <summary>
        /// Copies every attribute of second onto first, overwriting the values of same-named
        /// attributes and adding the rest.
        /// </summary>
        private static void MergeElementsAttributes(XElement first, XElement second)
        {
            foreach (XAttribute attribute in second.Attributes())
            {
                XAttribute existing = first.Attributes(attribute.Name).FirstOrDefault();

                if (existing != null)
                    existing.SetValue(attribute.Value);
                else
                    first.Add(attribute);
            }
        }

        private static XElement GetElementForThemeBrush(ThemeBrush themeBrush)
        {
            // <Brush Key="Forms.Wrapper" Value="gradient_alias_textbox" />
            string keyName = String.Format("{0}.{1}.{2}", themeBrush.Category, themeBrush.Control, themeBrush.Property);
            // The gradient name wins, and the color name is used when the gradient is blank.
            string keyValue = String.IsNullOrWhiteSpace(themeBrush.Gradient) ? themeBrush.Color : themeBrush.Gradient;
            return new XElement(RootNamespace + "Brush",
                new XAttribute(KEY_ATTRIBUTE, keyName),
                new XAttribute(VALUE_ATTRIBUTE, keyValue));
        }

        /// <summary>
        /// Splits a font into sys resources keyed fontKey.Attribute, one per attribute listed in
        /// KnownBaseFontAttributesTypes. Example: Key SerifSettings with FontSize 12 gives a
        /// sys:Double keyed SerifSettings.FontSize containing 12. A font without an unqualified Key
        /// produces nothing.
        /// </summary>
        private static XElement[] GenerateFontElements(XElement fontElement)
        {
            List<XElement> result = new List<XElement>();

            XAttribute keyAttribute = fontElement.Attribute(KEY_ATTRIBUTE);
            if (keyAttribute == null)
                return new XElement[0];

            foreach (XAttribute sourceAttribute in fontElement.Attributes())
            {
                // A reference check skips the Key attribute itself.
                if (sourceAttribute == keyAttribute)
                    continue;

                if (!KnownBaseFontAttributesTypes.ContainsKey(sourceAttribute.Name.LocalName))
                {
                    // skip custom font settings
                    continue;
                }

                // etc, "SerifSettings.FontSize"
                string key = String.Format("{0}.{1}", fontElement.Attribute(KEY_ATTRIBUTE).Value, sourceAttribute.Name);
                
                // The value will be either String or Double, for now
                string type = KnownBaseFontAttributesTypes[sourceAttribute.Name.LocalName];

                XElement fontResourceElement = GenerateFontElement(key, type, sourceAttribute);
                if (fontResourceElement != null)
                    result.Add(fontResourceElement);
            }

            return result.ToArray();
        }

        private static XElement GenerateFontElement(string key, string type, XAttribute attribute)
        {
            // type names a System type under the sys prefix, and the attribute's value becomes the
            // element text.
            return new XElement(CoreNamespace + type,
                GetAttributeForKey(key),
                attribute.Value);
        }

        /// <summary>
        /// Returns null unless the font has an unqualified Key and GenerateTextBlock parses to
        /// true. The Style shares the font's key and targets TextBlock.
        /// </summary>
        private static XElement GetFontStyle(XElement fontElement)
        {
            XAttribute keyAttribute = fontElement.Attribute(KEY_ATTRIBUTE);
            if (keyAttribute == null)
                return null;

            bool generateTextBlock = fontElement.Attribute(GENERATE_TEXT_BLOCK_ATTRIBUTE) != null ? XmlConvert.ToBoolean(fontElement.Attribute(GENERATE_TEXT_BLOCK_ATTRIBUTE).Value) : false;
            if (!generateTextBlock)
                return null;

            return new XElement(RootNamespace + "Style",
                GetAttributeForKey(keyAttribute.Value),
                new XAttribute("TargetType", "TextBlock"),
                GenerateSettersForElement(fontElement, keyAttribute));
        }

        /// <summary>
        /// Known font attributes become setters that point at the split resources, e.g. FontSize
        /// becomes {StaticResource SerifSettings.FontSize}. Other attributes except Key and
        /// GenerateTextBlock become setters with their literal value.
        /// </summary>
        private static IEnumerable<XElement> GenerateSettersForElement(XElement element, XAttribute keyAttribute)
        {
            foreach (XAttribute sourceAttribute in element.Attributes())
            {
                if (KnownBaseFontAttributesTypes.ContainsKey(sourceAttribute.Name.LocalName))
                {
                    XElement setter = new XElement(RootNamespace + "Setter",
                        new XAttribute("Property", sourceAttribute.Name.LocalName),
                        new XAttribute(VALUE_ATTRIBUTE, String.Format("{{StaticResource {0}.{1}}}",
                            keyAttribute.Value,
                            sourceAttribute.Name.LocalName)));

                    yield return setter;
                }
                else if (sourceAttribute.Name.LocalName != KEY_ATTRIBUTE &&
                    sourceAttribute.Name.LocalName != GENERATE_TEXT_BLOCK_ATTRIBUTE)
                {
                    XElement setter = new XElement(RootNamespace + "Setter",
                        new XAttribute("Property", sourceAttribute.Name.LocalName),
                        new XAttribute(VALUE_ATTRIBUTE, sourceAttribute.Value));

                    yield return setter;
                }
            }
        }

        /// <summary>
        /// A null timestamp becomes DateTime.MinValue. The text uses the current culture's format,
        /// the same as GetThemeTimestamp's result.
        /// </summary>
        private static XElement GenerateThemeTimestamp(DateTime? timestamp)
        {
            return new XElement(CoreNamespace + "String",
                GetAttributeForKey("Timestamp"),
                timestamp.GetValueOrDefault().ToString());
        }
    }
}
