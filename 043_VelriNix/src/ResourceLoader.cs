/*
 * Loads text, line arrays or bytes for a ResourceOrigin, either from a disk path or from the
 * project's embedded resources. For embedded origins, a host-supplied function may map the origin
 * to an external file, which is then read instead of the resource. ResourceOrigin holds the origin
 * kind and a descriptor that its constructors prefix with form type and year. Embedded resources
 * are therefore looked up by names such as 'FX_Y12_name'.
 */
using VelriNix.Properties;
using System;
using System.IO;
using System.Linq;

namespace VelriNix
{    
    public static class ResourceLoader
    {
        // This allows us to inject code into this class from the host container
        public static Func<ResourceOrigin, string> GetExternalFilenameFunc { get; set; }

        public static string[] ReadToStringArray(ResourceOrigin resourceOrigin)
        {
            if (resourceOrigin.ResourceOriginType == ResourceOrigin.ResourceOriginTypes.EmbeddedResource)
            {
                var fileAsText = "";
                // With no hook set this is "", which means the embedded resource is used.
                var externalFilename = getExternalFilename(resourceOrigin);
                if (externalFilename != "")
                {
                    Logger.Log("Using external file {0}...", externalFilename);
                    fileAsText = File.ReadAllText(externalFilename);
                }
                else
                {
                    // IgnoreCase is set on the shared ResourceManager before each lookup, so
                    // descriptors match regardless of letter case.
                    Resources.ResourceManager.IgnoreCase = true;
                    fileAsText = Resources.ResourceManager.GetString(resourceOrigin.ResourceDescriptor);
                }
                // Line endings are normalised to '\n' before splitting. Blank lines and lines
                // whose first non-space character is ';' are dropped.
                var fileLines = fileAsText.Replace("\r\n", "\n").Replace("\n\n", "\n").Split("\n".ToCharArray());
                return fileLines.Where(l => !l.Trim().StartsWith(";") && !string.IsNullOrEmpty(l.Trim())).ToArray();
            }

            // Disk files lose only ';' lines here. Unlike the embedded branch, blank lines are
            // kept, and read errors propagate.
            var lines2 = File.ReadAllLines(resourceOrigin.ResourceDescriptor);
            return lines2.Where(l => !l.Trim().StartsWith(";")).ToArray();
        }

        private static string getExternalFilename(ResourceOrigin resourceOrigin)
        {
            if (GetExternalFilenameFunc != null)
            {
                return GetExternalFilenameFunc(resourceOrigin);
            }

            return "";
        }

        /// <summary>
        /// A read failure is logged and turned into an empty string instead of an exception. A
        /// resource name with no match comes back as null from GetString rather than throwing, so
        /// callers must check for null.
        /// </summary>
        public static string ReadToString(ResourceOrigin resourceOrigin)
        {
            string fileAsText = "";
            if (resourceOrigin.ResourceOriginType == ResourceOrigin.ResourceOriginTypes.EmbeddedResource)
            {
                string externalFilename = getExternalFilename(resourceOrigin);
                if (externalFilename != "")
                {
                    try
                    {
                        fileAsText = File.ReadAllText(externalFilename);
                    }
                    catch(Exception ex)
                    {
                        Logger.Error("Unable to read script \"{0}\" from file", ex, true, externalFilename);
                        fileAsText = "";
                    }
                }
                else
                {
                    try
                    {
                        Resources.ResourceManager.IgnoreCase = true;
                        fileAsText = Resources.ResourceManager.GetString(resourceOrigin.ResourceDescriptor);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Unable to read script \"{0}\" from embedded resource", ex, true, 
                            resourceOrigin.ResourceDescriptor);
                        fileAsText = "";
                    }
                }
            }
            else
            {
                try
                {
                    fileAsText = File.ReadAllText(resourceOrigin.ResourceDescriptor);
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to read script \"{0}\" from file", ex, true, resourceOrigin.ResourceDescriptor);
                    fileAsText = "";
                }
            }

            return fileAsText;
        }

        /// <summary>
        /// Unlike ReadToString, this method does not catch failures.
        /// </summary>
        public static byte[] ReadToByteArray(ResourceOrigin resourceOrigin)
        {
            if (resourceOrigin.ResourceOriginType == ResourceOrigin.ResourceOriginTypes.EmbeddedResource)
            {
                var externalFilename = getExternalFilename(resourceOrigin);
                if (externalFilename != "")
                {
                    // The external path is reread as a plain file without form type or year, so the
                    // descriptor stays unprefixed.
                    return ReadToByteArray(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.File, externalFilename));
                }
                else
                {
                    Resources.ResourceManager.IgnoreCase = true;
                    // GetObject returns the resource as an object; the cast throws if the resource
                    // is not stored as bytes.
                    return (byte[])Resources.ResourceManager.GetObject(resourceOrigin.ResourceDescriptor);
                }
            }

            return File.ReadAllBytes(resourceOrigin.ResourceDescriptor);
        }
    }

    /// <summary>
    /// Describes where to load something from. Each constructor sets FormType and Year before
    /// prefixing, so the descriptor is final once construction ends.
    /// </summary>
    public class ResourceOrigin
    {
        public string ResourceDescriptor { get; set; }
        public ResourceOriginTypes ResourceOriginType { get; set; }
        /// <summary>
        /// Changing Year or FormType after construction does not update ResourceDescriptor.
        /// </summary>
        public int? Year { get; set; }
        public string FormType { get; set; }

        public enum ResourceOriginTypes
        {
            EmbeddedResource,
            File
        }

        public ResourceOrigin(ResourceOriginTypes resourceOriginType, string resourceDescriptor)
        {
            ResourceOriginType = resourceOriginType;
            ResourceDescriptor = resourceDescriptor;
            resetResourceDescriptor();
        }

        public ResourceOrigin(ResourceOriginTypes resourceOriginType, string resourceDescriptor, string formType)
        {
            this.ResourceOriginType = resourceOriginType;
            this.ResourceDescriptor = resourceDescriptor;
            this.FormType = formType;
            resetResourceDescriptor();
        }

        public ResourceOrigin(ResourceOriginTypes resourceOriginType, string resourceDescriptor, string formType, int? year)
        {
            this.ResourceOriginType = resourceOriginType;
            this.ResourceDescriptor = resourceDescriptor;
            this.FormType = formType;
            this.Year = year;
            resetResourceDescriptor();
        }

        private void resetResourceDescriptor()
        {
            // Example: FormType 'X' with Year 12 gives 'FX_Y12_', and Year 12 alone gives 'Y12_'.
            // With neither, the prefix is empty and the descriptor is left as it is.
            string prefix = "";
            if (!string.IsNullOrEmpty(this.FormType))
            {
                prefix = "F";
                prefix += FormType;
                if (Year != null)
                {
                    prefix += "_Y";
                    prefix += Year.Value.ToString();
                }
                prefix += "_";
            }
            else if (Year != null)
            {
                prefix += "Y";
                prefix += Year.Value.ToString();
                prefix += "_";
            }

            // The prefix is skipped when it is already present, so passing in a prefixed
            // descriptor does not double it.
            if (!ResourceDescriptor.StartsWith(prefix))
            {
                ResourceDescriptor = prefix + ResourceDescriptor;
            }
        }

        public override string ToString()
        {
            // Only a Year of exactly 0 gives the bare form. A null Year is unequal to 0 and prints
            // as an empty year, as in 'name [File()]'.
            if (Year != 0)
            {
                if (!string.IsNullOrEmpty(this.FormType))
                {
                    return $"{ResourceDescriptor} [{ResourceOriginType}({Year}-{this.FormType})]";
                }

                return $"{ResourceDescriptor} [{ResourceOriginType}({Year})]";
            }

            return $"{ResourceDescriptor} [{ResourceOriginType}]";
        }
    }
}
