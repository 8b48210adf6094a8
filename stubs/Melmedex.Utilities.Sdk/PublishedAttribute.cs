// Stand-in for the maker's SDK Melmedex.Utilities.Sdk, which can't be had here:
// only the members that ReportUtility uses, marking what it publishes.
using System;

namespace Melmedex.Utilities.Sdk
{
    /// <summary>
    /// How far a published member is supported.
    /// </summary>
    public enum SupportLevel
    {
        Internal
    }

    /// <summary>
    /// Marks a type or member as published.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PublishedAttribute : Attribute
    {
        public PublishedAttribute()
        {
        }

        public PublishedAttribute(SupportLevel supportLevel)
        {
        }
    }
}
