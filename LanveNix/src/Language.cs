/*
 * Keeps a process-wide registry that maps file extensions to ParserProvider instances, matched
 * without regard to case. Providers are registered one at a time or built by type name from a
 * configuration file. They are then looked up by extension when a file is to be parsed. All state
 * lives in one static Hashtable shared by every caller, and the private constructor prevents
 * instances.
 */
using System;
using System.Collections;

namespace LanveNix
{
        public sealed class Language
        {
                private static Hashtable parserProviders;

                /// <summary>
                /// Pairs a case-insensitive hash provider with a matching comparer, so ".CS" and
                /// ".cs" hash and compare as the same key. Both must agree or lookups would miss.
                /// </summary>
                static Language()
                {
                        CaseInsensitiveHashCodeProvider hasher = new CaseInsensitiveHashCodeProvider();
                        CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();
                        parserProviders = new Hashtable(hasher, comparer);
                }

                private Language() { }

                /// <summary>
                /// Hashtable.Add throws ArgumentException when the extension, ignoring case, is
                /// already registered. Replacing a provider therefore needs
                /// UnregisterParserProvider first.
                /// </summary>
                public static void RegisterParserProvider(string extension, ParserProvider parserProvider)
                {
                        parserProviders.Add(extension, parserProvider);
                }

                /// <summary>
                /// Keys the provider by its own FileExtension, which its constructor guarantees is
                /// non-empty.
                /// </summary>
                public static void RegisterParserProvider(ParserProvider parserProvider)
                {
                        parserProviders.Add(parserProvider.FileExtension, parserProvider);
                }

                /// <summary>
                /// Removing an extension that is not registered does nothing.
                /// </summary>
                public static void UnregisterParserProvider(string extension)
                {
                        parserProviders.Remove(extension);
                }

                public static void UnregisterAllProviders()
                {
                        parserProviders.Clear();
                }

                /// <summary>
                /// Returns null when no provider is registered for the extension.
                /// </summary>
                public static ParserProvider GetParserProvider(string extension)
                {
                        return parserProviders[extension] as ParserProvider;
                }

                /// <summary>
                /// Returns the table's live value collection, so later registrations change what
                /// callers enumerate.
                /// </summary>
                public static ICollection GetParserProviders()
                {
                        return parserProviders.Values;
                }

                /// <summary>
                /// Each type name is resolved with Type.GetType, which needs an assembly-qualified
                /// name unless the type is in the calling assembly or mscorlib. With a
                /// fileExtension the type needs a constructor taking that string; without one, a
                /// parameterless constructor. Any failure for one provider, including a duplicate
                /// extension, ends the loop with an InvalidOperationException naming the type.
                /// Providers registered before the failure stay registered.
                /// </summary>
                public static void LoadFromConfig(string configFile)
                {
                        Throw.IsNullOrEmpty(configFile, "configFile");
                        try
                        {
                                Configuration config = Configuration.Load(configFile);
                                if (config.Languages!=null)
                                {
                                        Type type;
                                        ParserProvider provider;
                                        foreach(LanguageProvider p in config.Languages)
                                        {
                                                try
                                                {
                                                        type = Type.GetType(p.Type);
                                                        Throw.IsNull(type, "Can't load type.", p.Type);

                                                        if (p.FileExtension.Length>0)
                                                                provider = Activator.CreateInstance(type, new object[] {p.FileExtension}) as ParserProvider;
                                                        else
                                                                provider = Activator.CreateInstance(type) as ParserProvider;

                                                        RegisterParserProvider(provider);
								
                                                }
                                                catch(Exception e)
                                                {
                                                        throw new InvalidOperationException(string.Format("Error occured while creating provider from type {0}", p.Type), e);
                                                }
                                        }
                                }
                        }
                        catch
                        {
                                throw;
                        }
                }
        }
}
