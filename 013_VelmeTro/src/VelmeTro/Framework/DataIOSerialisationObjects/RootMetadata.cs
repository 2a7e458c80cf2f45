/*
 * A name and group type pair, stored as an array in a group's GroupInfo metadata file. The
 * parameterless constructor lets XmlSerializer create instances. Both setters throw
 * ArgumentNullException on null or empty strings, and this applies during deserialisation and in
 * the two-argument constructor as well.
 */
using System;

namespace VelmeTro.Framework.DataIOSerialisationObjects
{
	public class RootMetadata
	{
        private string m_name;
        private string m_groupType;

        public string Name
        {
            get { return m_name; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }
                m_name = value;
            }
        }

        public string GroupType
        {
            get { return m_groupType; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }
                m_groupType = value;
            }
        }

        public RootMetadata()
        {

        }

        public RootMetadata(string name, string type)
        {
            Name = name;
            GroupType = type;
        }
	}
}
