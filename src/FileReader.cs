/*
 * Asks the user for a text file and parses it into one ChannelData per non-blank line: numbers
 * each followed by a separator character, then a final mode letter R or S. All whitespace is
 * stripped from each line before parsing. A bad separator pair, character, number or mode raises
 * ArgumentException, and a file that cannot be opened raises AccessViolationException wrapping the
 * cause.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace BrareVel
{
    class FileReader
    {
        /// <summary>
        /// Returns an empty string when the dialog is not confirmed with OK, which callers test
        /// before reading.
        /// </summary>
        public string Open()
        {
            string fileName = "";
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";

            if (fileDialog.ShowDialog() == DialogResult.OK)
                fileName = fileDialog.FileName;

            return fileName;

        }

        public List<ChannelData> Read(string fileName, char numSeparator, char decSeparator)
        {
            // The decimal mark must be '.' or ',' and differ from the field separator; ',' with
            // ',' throws.
            if(((decSeparator!='.')&&(decSeparator !=','))||(numSeparator == decSeparator))
                   throw new ArgumentException("Invalid number decimal separator", "original");

            List<ChannelData> DataBuffer = new List<ChannelData>();
            
             StreamReader srReader;
            try
            {
                 srReader = new StreamReader(fileName); 
            }
            catch( Exception e)
            {
                throw new AccessViolationException("Can not open file", e);
            }

            try
            {
            while(!srReader.EndOfStream)
             {
                string line = srReader.ReadLine();
                // The pattern removes every whitespace run anywhere in the line, so "1.5, 2 ,S"
                // becomes "1.5,2,S" and a whitespace-only line becomes empty and is skipped.
                line = Regex.Replace(line, @"\s*\t*", "");
                if (line.CompareTo("")==0)
                    continue;
                DataBuffer.Add(ParseLine(line,numSeparator));
            }
            }
            finally
            {
                // A line that fails to parse still releases the file.
                srReader.Close();
            }
            return DataBuffer;
        }

        /// <summary>
        /// Scans all but the last character and closes a field at each separator, so every value
        /// needs a trailing separator; "1.5,2,S" yields 1.5 and 2 with mode 'S'.
        /// </summary>
        private ChannelData ParseLine(string inputLine, char numSeparator)
        {
            ChannelData channelData= new ChannelData();
            channelData.channelBuffer = new List<double>();
            string buffer="";
            int start = 0;
            for (int i = 0; i < inputLine.Length-1; ++i)
            {   
              char c = inputLine.ElementAt(i);
              byte ascii = (byte)c;
              // Characters below 33 or above 125 are rejected, e.g. '~' (126).
              if ((ascii < 33) || (ascii > 125))
                    throw new ArgumentException("Invalid File structure, file contains not permitted character(s)", "original");
              if (c != numSeparator)
                  continue;
                else
                {
                    buffer = inputLine.Substring(start, i-start);
                    channelData.channelBuffer.Add(ParseDouble(buffer));
                    start = i+1;
                }                              
            }
            // The last character is upper-cased, so a lowercase 'r' or 's' is accepted as the
            // mode.
            buffer = inputLine.ElementAt(inputLine.Length-1)+"";
            buffer = buffer.ToUpper();
            channelData.mode = buffer.ElementAt(0);
            if(!((channelData.mode =='S')||(channelData.mode == 'R')))
                   throw new ArgumentException("Invalid File structure, last character is not R or S", "original");
            return channelData;
        }

        private double ParseDouble(string inputStr)
        {
            // Commas become periods so either decimal mark parses under the invariant culture; an
            // empty field, as from two adjacent separators, throws.
            inputStr = inputStr.Replace(",", ".");  
            double result;
            try
            {
                result = Double.Parse(inputStr, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new ArgumentException("Invalid File structure, can't parse string to double", "original");
            }            
            return result;
        }
    }
}
