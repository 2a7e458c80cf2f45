/*
 * Pairs a numeric format id with a description for display. ToString returns the description, so a
 * list control can show the object directly, and the Description setter turns null into an empty
 * string.
 */
using System.Collections.Generic;

using Alrinor.GUI;
using System.Collections.Generic;

namespace VelmeTro.Framework
{
	public class ImageFormatInfo
    {
        private string description = "";
	    
        public ImageFormatInfo(int id, string description)
	    {
            this.ID = id;
            this.description = description;
        }

        public int ID { get; set; }
        
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                if (value != null)
                {
                    this.description = value;
                }
                else
                {
                    this.description = "";
                }
            }
        }

        public override string ToString()
        {
            return this.Description;
        }

        /// <summary>
        /// Linear search that returns the position of the first entry whose ID equals formatId, or
        /// -1 if none does. Example: ids 4, 7 and 9 with formatId 7 give 1.
        /// </summary>
        public static int GetIndexFromId(
            int formatId,
            List<ImageFormatInfo> formats)
        {
            int i = 0;
            foreach (ImageFormatInfo fi in formats)
            {
                if (fi.ID == formatId)
                {
                    return i;
                }
                i++;
            }

            return -1;
        }
    }
}
