/*
 * Writes formatted diagnostic messages to System.Diagnostics.Trace and, once OpenOutputFile has
 * been called, to a shared log file. Instance methods only supply a stored on/off flag to the
 * static Enter, Leave and Trace, which prefix and format the text, send it to Trace when the flag
 * is set and pass it to WriteIntoFile. All instances share the static writer, line counter and
 * switches. The file must be opened before messages can reach it and closed with CloseOutputFile
 * to write the trailer and release it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace VelmeTro.Framework.Diagnostics
{
    /// <summary>
    /// This class provides functionality for the diagnostics. Its interface is
    /// similar to the Trace class. Additionaly the class can write into a logfile.
    /// </summary>
    public class IxleNor
    {
        /// <summary>
        /// Holds the flush interval read by OpenOutputFile; m_flushRate starts at 0, which
        /// OpenOutputFile treats as flush after every line.
        /// </summary>
        public class FlushRateSwitch : Switch
        {
            public FlushRateSwitch(string displayName, string description)
                : base(displayName, description)
            {
            }

            protected int m_flushRate;

            public int Rate
            {
                get { return m_flushRate; }
                set { m_flushRate = value; }
            }

            protected void SetSwitchSetting(int value)
            {
                this.m_flushRate = value;
            }
        }

        /// <summary>
        /// When the LogAll switch is at Verbose, WriteIntoFile writes every message to the file
        /// even if the caller's flag is false; Trace output still follows the flag.
        /// </summary>
        static TraceSwitch s_all = new TraceSwitch("LogAll", "log: world+dog");
        static FlushRateSwitch s_rate = new FlushRateSwitch("FlushRate", "rate of flushing output, more is slower");
        /// <summary>
        /// Number of lines between explicit flushes. It stays -1 unless OpenOutputFile sees a
        /// positive rate, and any value of 0 or less turns counted flushes off.
        /// </summary>
        static int s_flushEvery = -1;
        static int s_count = 0;
        static StreamWriter s_outFile;
        private bool m_writeToLog;

        /// <summary>
        /// Lets use this name as the category which can be switched on or off inside the app.config.
        /// </summary>
        /// <param name="name"></param>
        public IxleNor(string name) {            
            TraceSwitch logSwitch = new TraceSwitch(name, "");
            // Any configured level other than Off, from Error through Verbose, turns logging on
            // for this instance.
            if (TraceLevel.Off != logSwitch.Level)
            {
                m_writeToLog = true;
            }
            else
            {
                m_writeToLog = false;
            }
        }

        public IxleNor(bool writeToLog) {
            m_writeToLog = writeToLog;
        }
        public void Enter(string format, params object[] args){
	        Enter(m_writeToLog, format, args);
        }

	    public void Leave(string format, params object[] args){
		    Leave(m_writeToLog, format, args);
	    }

	    public void Trace(string format, params object[] args){
		    Trace(m_writeToLog, format, args);
	    }
	    
	    public static void Enter(bool writeToLog, string format, params object[] args){
		    try{
			    string csMsg = "-> " + format;
			    string csFinalMessage;
			    if ( args != null ){
				    // params gives an empty array, not null, when no arguments are passed, so this
				    // still formats; a format string containing braces then throws and falls into
				    // the catch.
				    csFinalMessage = string.Format(csMsg, args);
			    }
			    else{
				    csFinalMessage = csMsg;
			    }

                System.Diagnostics.Trace.WriteLineIf(writeToLog, csFinalMessage);
			    WriteIntoFile(writeToLog, csFinalMessage);
		    }
		    catch{
                // Written no matter what writeToLog says, and never to the file.
                System.Diagnostics.Trace.WriteLine("Format for this message failed! Message: " + format);
		    }
	    }

	    public static void Leave(bool writeToLog, string format, params object[] args){
		    try{
			    string csMsg = "<- " + format;
			    string csFinalMessage;
			    if ( args != null ){
				    csFinalMessage = string.Format(csMsg, args);
			    }
			    else{
				    csFinalMessage = csMsg;
			    }
                System.Diagnostics.Trace.WriteLineIf(writeToLog, csFinalMessage);
			    WriteIntoFile(writeToLog, csFinalMessage);
		    }
		    catch{
                System.Diagnostics.Trace.WriteLine("Format for this message failed! Message: " + format);
		    }
	    }

        
	    public static void Trace(bool writeToLog, string format, params object[] args){
		    try{
			    string csMsg = "-- " + format;
			    string csFinalMessage;
			    // Unlike Enter and Leave, an empty argument list skips string.Format, so text with
			    // braces is logged as it stands: Trace(true, "{x}") gives "-- {x}".
			    if ( args!= null && args.Length > 0 ){
				    csFinalMessage = string.Format(csMsg, args);
			    }
			    else {
				    csFinalMessage = csMsg;
			    }
                System.Diagnostics.Trace.WriteLineIf(writeToLog, csFinalMessage);
			    WriteIntoFile(writeToLog, csFinalMessage);
		    }
		    catch{
                System.Diagnostics.Trace.WriteLine("Format for this message failed! Message: " + format);
		    }

        }

	    public static void DumpException(bool writeToLog, Exception ex){
		    if(!writeToLog) return;
		    Exception tmp = ex;
		    StringBuilder sb = new StringBuilder();
		    int count = 1;

		    // Walks the InnerException chain, numbering from 1, so an exception with one inner
		    // exception produces blocks [1] and [2].
		    while(tmp != null) {
			    sb.AppendFormat("[{3}] Type:{4}\r\n Message: {0};\n  Source: {1};\n  StackTrace: {2}", tmp.Message, tmp.Source, tmp.StackTrace, count,tmp.GetType().Name);
			    tmp = tmp.InnerException;
			    count++;
		    }
            System.Diagnostics.Trace.WriteLine(sb.ToString());
		    // Passes true so the dump reaches the file regardless of the LogAll switch.
		    WriteIntoFile(true, sb.ToString());
	    }

        public static void OpenOutputFile(string root) {
	        try{
                string fileName = Path.Combine(root, "Framework.log");
                // FileMode.Create truncates any earlier Framework.log in root, and FileShare.Read
                // lets other programs read the log while it is open.
                FileStream fs = new FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                s_outFile = new StreamWriter(fs);
                // A rate of 0 flushes every write and a positive rate flushes every Rate lines
                // through WriteIntoFile. A negative rate leaves data buffered until the writer
                // flushes by itself or is closed.
                if ( s_rate.Rate == 0 ) {
                    s_outFile.AutoFlush = true;
                }
                else if ( s_rate.Rate > 0 ) {
                    s_flushEvery = s_rate.Rate;
                }
		        WriteFileHeader();
		    }
		    catch(Exception ex)
            {

                // On failure s_outFile keeps its previous value, so if no file was open before,
                // file output stays off.
                MessageBox.Show(String.Format("Open of trace output file failed!\nMessage {0}", ex.ToString()));
            }
	    }

	    private static void WriteFileHeader(){
		    s_outFile.WriteLine("Framework Trace File\r\nStart Time: {0}\r\n------------------------------------------------------------", System.DateTime.Now.ToString());
	    }

	    private static void WriteFileTrailer(){
		    s_outFile.WriteLine("------------------------------------------------------------\r\nEnd Time: {0}\r\nEnd of file.", System.DateTime.Now.ToString());
	    }

	    public static void CloseOutputFile(){
		    try{
			    if ( s_outFile != null ) {
				    WriteFileTrailer();
				    s_outFile.Close();
			    }
		    }
		    catch{
                MessageBox.Show("Closing trace output file failed!");
		    }
        }

        public static void OpenOutPutWindow() {
            throw new NotImplementedException("The method is not implemented at this time!");
        }

        public static void CloseOutPutWindow() {
            throw new NotImplementedException("The method is not implemented at this time!");
        }

        /// <summary>
        /// Writes the trace messages also into a log file
        /// </summary>
        /// <param name="csTraceMessage">From the pool of messages</param>
        private static void WriteIntoFile(bool writeToLog, string csTraceMessage)
        {
            if (s_all.TraceVerbose || writeToLog)
            {
                if (s_outFile != null)
                {
                    s_outFile.WriteLine("{0}", csTraceMessage);
                    s_count++;
                    // With a rate of 3, the third line written flushes the file and resets the
                    // count to 0.
                    if (s_flushEvery > 0 && s_count >= s_flushEvery)
                    {
                        s_count = 0;
                        s_outFile.Flush();
                    }
                }
            }
        }

    }
}
