/*
 * Provides string helpers for Windows-style backslash paths and file names, plus error dialogs
 * shown through Windows Forms. The path helpers split on the characters "\" and "." by hand rather
 * than using System.IO.Path. fncMakeDosCompatible depends on fncGetExtension and fncRemoveExt to
 * separate the extension before shortening each segment. Most failures are caught, shown to the
 * user in a message box, and then turned into an empty string or a false/true result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms; 
using System.IO;

namespace Compact
{
    public class CompactLibrary
    {

      
        /// <summary>
        /// Each path segment of 8 or more characters becomes its first 6 characters plus "~1", so
        /// "Documents" becomes "Docume~1". Shorter segments are kept as they are. The extension is
        /// split off first and added back after a "." at the end; a file name without one is
        /// shortened whole.
        /// </summary>
        public string fncMakeDosCompatible(string inputString)
        {

            string shortPath="";
            string extensionTemp;

            string delimStr = "\\";
            char[] delimiter = delimStr.ToCharArray();

            extensionTemp = fncGetExtension(inputString);
            // fncGetExtension returns the whole input when there is no dot, and returns text
            // containing "\" when the only dot is in a folder name (e.g. "C:\v1.2\readme"). Both
            // cases are treated as having no extension.
            if (extensionTemp == inputString | extensionTemp.Contains("\\"))
                extensionTemp = "";
            // fncRemoveExt keeps the final dot, so it is trimmed here. For example, "C:\My
            // Documents\report.txt" gives segments "C:", "My Documents" and "report", which become
            // "C:\My Doc~1\report.txt".
            string[] segments = (extensionTemp == "" ? inputString : fncRemoveExt(inputString).TrimEnd('.')).Split(delimiter);
            foreach (string segment in segments)
            {
                if (segment.Length >= 8)
                {
                    shortPath = shortPath + segment.Substring(0, 6) + "~1";
                }
                else
                {
                    shortPath += segment;
                }
                shortPath += "\\";
            }
          
            // Each segment is followed by a "\", so only the last one is removed. An input ending
            // in "\" produces an empty final segment and keeps a single trailing "\".
            if (shortPath.EndsWith(@"\"))
            {
                shortPath = shortPath.Remove(shortPath.Length - 1, 1);
            }

            return extensionTemp == "" ? shortPath : shortPath + "." + extensionTemp;
        }

        /// <summary>
        /// Reports whether stCont occurs in stFull by comparing characters, scanning from each
        /// position where the first character matches. An empty string on either side gives false.
        /// </summary>
        public bool fncContains(string stFull, string stCont)
        {
            char[] tmpChar1 = stFull.ToCharArray();
            char[] tmpChar2 = stCont.ToCharArray();
            if (tmpChar1.Length == 0 | tmpChar2.Length == 0)
            {
                return false;
            }
            if (tmpChar2.Length == 1) //only one char to look for
            {
                foreach (char chr in tmpChar1)
                {
                    if ((chr == tmpChar2[0]))
                    {
                        return true;
                    }
                }
            }
            else if (tmpChar2.Length > 1)
            {
                if (tmpChar2.Length > tmpChar1.Length)
                {
                    return false;
                }
                for (int i = 0; i < tmpChar1.Length; i++)
                {
                    if ((tmpChar1[i] == tmpChar2[0]))
                    {
                        // Every later start position leaves even less room, so a first-character
                        // match too close to the end ends the search. For example, "abcab" with
                        // "abc" fails at position 3.
                        if ((tmpChar2.Length > tmpChar1.Length - i))
                        {
                            return false;
                        }
                        bool isContained = true;
                        for (int n = 0; n < tmpChar2.Length; n++)
                        {
                            if (tmpChar2[n] != tmpChar1[i+n])
                            {
                                isContained = false;
                                break;
                            }
                        }
                        if (isContained == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false for an empty string and otherwise scans for the single character.
        /// </summary>
        public bool fncContains(string stFull, char chCont)
        {
            char[] tmpChar1 = stFull.ToCharArray();
          
            if (tmpChar1.Length == 0 )
            {
                return false;
            }
         
            for (int i = 0; i < tmpChar1.Length; i++)
            {
                if ((tmpChar1[i] == chCont ))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps every segment but the last, each followed by "\". For example, "C:\a\b.txt" gives
        /// "C:\a\", and a name with no "\" gives "".
        /// </summary>
        public string fncGetDirectory(string fileName)
        {
            string tempString = "";
            string delimStr = "\\";
            char[] delimiter = delimStr.ToCharArray();
            string[] splitItems = fileName.Split(delimiter);
            for (int i = 0; i < (splitItems.Length - 1); i++)
            {
                tempString = tempString + splitItems[i] + "\\";
            }
            return tempString;
        }

        /// <summary>
        /// Returns the text up to and including the last dot. For example, "a.b.txt" gives "a.b.",
        /// and a name without a dot gives "" rather than the name itself.
        /// </summary>
        public string fncRemoveExt(string fileName)
        {
            string tempString="";
            try
            {
                string delimStr = ".";
                char[] delimiter = delimStr.ToCharArray();
                string[] splitItems = fileName.Split(delimiter);
                if (splitItems.Length > 1)
                {
                    tempString = fileName.Substring(0, fileName.Length - splitItems[splitItems.Length - 1].Length);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Error: " + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return tempString;
        }
        /// <summary>
        /// Returns the text after the last dot. "file." gives "", and a name with no dot gives the
        /// whole name.
        /// </summary>
        public string fncGetExtension(string fileName)
        {
            string tempString ="";
            try
            {
                string delimStr = ".";
                char[] delimiter = delimStr.ToCharArray();
                string[] splitItems = fileName.Split(delimiter);
                tempString = splitItems[splitItems.Length-1];
            }
            catch (Exception err)
            {
                MessageBox.Show("Error: " + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return tempString;
        }

        public void msg(string errorText)
        {
            MessageBox.Show(errorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
       public void msg(Exception err)
       {
            MessageBox.Show("Error: " + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
       }
        /// <summary>
        /// errorText is joined directly to the exception text, so callers supply their own
        /// separator.
        /// </summary>
        public void msg(string errorText, Exception err)
        {
            MessageBox.Show(errorText + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Returns false when any of the nine characters in searchFor appears. Splitting on a
        /// character yields at least two pieces exactly when that character is present.
        /// </summary>
        public bool fncValidateFileName(string fileName)
        {
            bool isValid = true;
            try
            {
                //check for illegal chars
                char[] foundChar = new char[8 + 1];
                string searchFor = ":\\/*?<>|\"";

                foundChar = searchFor.ToCharArray();
                for (int i = 0; i <= 8; i++)
                {
                    string[] temp = fileName.Split(foundChar[i]);
                    if (temp.Length >= 2)
                    {
                        isValid = false;
                    }
                }
            }
            catch (Exception err)
            {
                msg(err);
            }
            return isValid;
        }

        /// <summary>
        /// On an exception the error is shown and an empty string is returned instead of the input.
        /// </summary>
        public string fncDespace(string fileName)
        {
            try
            {
                //replaces spaces with underscores
                string space = " ";
                char foundChar = (space.ToCharArray())[0];
                char replaceChar = ("_".ToCharArray())[0];

                char[] chars = fileName.ToCharArray();
                for (int i = fileName.Length - 1; i >= 0; i--)
                {
                    if (chars[i].Equals(foundChar))
                    {
                        chars[i] = replaceChar;
                    }
                }

                return new string(chars);
            }
            catch(Exception err)
            {
                msg(err);
                return "";
            }
        }
   
        /// <summary>
        /// Strings at least strLength long are cut to their last strLength characters. The first
        /// backslash piece, which is usually a partial name, is dropped, and ".." is prefixed. For
        /// example, "C:\Users\Docs\file.txt" with 12 gives "ocs\file.txt" and then "..\file.txt". A
        /// tail with no "\" yields just "..".
        /// </summary>
        public string fncFitString(string workString, int strLength)
        {
            //shortens string to correct length for dialog boxes etc.
            if (workString.Length >= strLength)
            {
                string tempString = workString.Substring(workString.Length - strLength);
                string returnString = "";
                string delimStr = "\\";
                char[] delimiter = delimStr.ToCharArray();
                string[] splitItems = tempString.Split(delimiter);
                for (int i = 1; i < splitItems.GetLength(0); i++)
                {
                    returnString = returnString + "\\" + splitItems[i];
                }

                return ".." + returnString;
            }
            return workString;
        }

        /// <summary>
        /// Moves the file into delDir instead of erasing it. delDir is concatenated directly, so it
        /// needs a trailing separator. On failure a dialog is shown and false is returned.
        /// </summary>
        public bool fncDelete(string pstrFile, string delDir)
        {
            try
            {
                System.IO.File.Move(pstrFile, delDir + System.IO.Path.GetFileName(pstrFile));
                return true;
            }
            catch (Exception err)
            {
                msg("Error deleting file " + pstrFile + " to " + delDir, err);
                return false;
            }
        }
    }
}
