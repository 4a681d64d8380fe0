using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Narrows the grid to the cells that match every "+"-separated term, with each term filtering
    /// what the earlier terms kept.
    /// </summary>
    internal class TextSearch
    {
        public Dictionary<DataGridViewRow, List<int>> Search(string tobeSearch, DataGridView dgViewError)
        {
            // "net + \"Total\"" gives the terms "net " and " \"Total\"", which are trimmed below,
            // and the second is matched exactly as Total.
            List<string> srchKeywords = Regex.Split(tobeSearch, "[+]").ToList();

            Dictionary<DataGridViewRow, List<int>> srchRes = GetClone(dgViewError);

            foreach (string srchKeyword in srchKeywords)
            {
                string searchText = srchKeyword;

                //search for exact match if the keyword has double quote at start and at end
                searchText = searchText.Trim();
                bool exactMatch = false;
                if (searchText.StartsWith("\"") && searchText.EndsWith("\""))
                {
                    exactMatch = true;
                    searchText = searchText.Trim('"');
                }

                // An empty term, such as the one after the "+" in "a+", matches no cell and so
                // empties the result.
                srchRes = GetSearchResult(srchRes, searchText, exactMatch);
            }

            return srchRes;
        }

        private Dictionary<DataGridViewRow, List<int>> GetClone(DataGridView dgViewError)
        {
            Dictionary<DataGridViewRow, List<int>> clone = new Dictionary<DataGridViewRow, List<int>>();

            int rowCount = dgViewError.Rows.Count;
            // Row 0 and column 0 are left out of every search.
            for (int indR = 1; indR < rowCount; indR++)
            {
                List<int> colIndLst = new List<int>();

                for (int indC = 1; indC < dgViewError.Rows[indR].Cells.Count; indC++)
                {
                    colIndLst.Add(indC);
                }
                clone.Add(dgViewError.Rows[indR], colIndLst);
            }
            return clone;
        }

        private Dictionary<DataGridViewRow, List<int>> GetSearchResult(Dictionary<DataGridViewRow, List<int>> srchRes, string searchText, bool exactMatch)
        {
            Dictionary<DataGridViewRow, List<int>> result = new Dictionary<DataGridViewRow, List<int>>();

            List<int> colIndLst = new List<int>();

            foreach (DataGridViewRow r in srchRes.Keys)
            {
                if (r != null)
                {
                    // This is the same list held in srchRes, so the removals below narrow it in
                    // place as well.
                    colIndLst = srchRes[r];

                    for (int indC = 1; indC < r.Cells.Count; indC++)
                    {
                        bool found = MatchString(Convert.ToString(r.Cells[indC].Value), searchText, exactMatch);
                        if (!found)
                        {
                            // Removing a column that an earlier term already dropped changes
                            // nothing.
                            colIndLst.Remove(indC);
                        }
                    }
                    // Rows with no matching cell left are dropped.
                    if (colIndLst.Count != 0)
                    {
                        result.Add(r, colIndLst);
                    }
                }
            }
            return result;
        }

        private bool MatchString(string Source, string strMatch, bool exactMatch)
        {
            // if either one string is null or empty, then there is no match
            if (string.IsNullOrEmpty(Source) || string.IsNullOrEmpty(strMatch))
            {
                return false;
            }

            //if we looking for the exact match
            if (exactMatch)
            {
                // The exact match is case-sensitive, while the word match below is not.
                if (Source == strMatch)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // first of all make both the strings either upper or lower case, say lower
            Source = Source.ToLower();
            string[] tobeSearch = strMatch.ToLower().Split(' ');

            int count = tobeSearch.Count();
            // now check if source string has all words of match string in it
            for (int i = 0; i < count; i++)
            {
                // Source string doesn't contain the word of match string, then return false
                if (!Source.ToLower().Contains(tobeSearch[i]))
                {
                    return false;
                }

                //remove the matched word, so that a repeated word in the match string needs to occur as often in the source string
                Source = Source.Remove(Source.IndexOf(tobeSearch[i]), tobeSearch[i].Length);
            }
            // all words are found in string, so return true
            return true;
        }
    }
}
