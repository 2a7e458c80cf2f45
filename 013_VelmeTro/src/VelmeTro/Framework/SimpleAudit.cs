/*
 * An auditor with a settable name, defaulting to "anon:", whose Log methods record nothing.
 */
using System;

namespace VelmeTro.Framework
{
    public class SimpleAudit: IAuditor
    {
    	private  string m_Name="anon:";

        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public SimpleAudit()
        {
        }

        public SimpleAudit(String myName)
        {
            m_Name = myName;
        }

        public void Log(ICommand command)
        {
            // The command's string form is computed and then discarded.
            command.ToString();
        }

		public void Log(string s)
		{
		}
	}
}
