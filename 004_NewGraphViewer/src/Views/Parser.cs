/*
 * Splits a label into plain text and one-level brace groups, where ^{...} becomes an UpperBracket
 * and _{...} a LowerBracket. FindAllBrackets lazily yields positions of marker-led opening braces
 * and of closing braces; TryParse checks that they nest at most one deep and pair up, then walks
 * the pairs emitting text and group tokens, and otherwise returns false with a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewGraphViewer.Graph;

namespace NewGraphViewer.UI
{
    internal class Parser
    {
        public bool TryParse(string inputString, out IEnumerable<Token> result)
        {
            List<Token> innerResult = new List<Token>();
            result = null;
            if (string.IsNullOrEmpty(inputString))
            {
                return false;
            }

            short depth = 0;
            var brackets = FindAllBrackets(inputString).ToArray();

            foreach (var item in brackets)
            {
                if (inputString[item] == '{')
                {
                    depth++;
                }
                else
                {
                    depth--;
                }
                // A closing brace first gives -1 and nesting gives 2, both rejected; since an
                // unmarked { is not counted, plain braces like a{b} fail here.
                if (depth != 0 && depth != 1)
                {
                    return false;
                }
            }

            if (brackets.Length % 2 != 0)
            {
                return false;
            }

            int lastAppendIndex = 0;
            foreach (var item in brackets.PairOff())
            {
                // Marker index; text before it becomes a StringToken and the marker is dropped.
                // For x^{2}: pair (2,4), marker 1, giving text x, UpperBracket 2, lastAppendIndex
                // 5, no tail.
                int startCurrentString = item.Item1 - 1;
                if (startCurrentString > lastAppendIndex)
                {
                    string s = inputString.Substring(lastAppendIndex, startCurrentString - lastAppendIndex);
                    innerResult.Add(new StringToken(s));
                }

                int startToken = item.Item1 + 1;
                int endToken = item.Item2;
                var token = inputString.Substring(startToken, endToken-startToken);

                // Only ^ or _ can precede a kept opening brace, so the else branch means _.
                if (inputString[(item.Item1) - 1] == '^')
                {
                    innerResult.Add(new UpperBracket(token));
                }
                else
                {
                    innerResult.Add(new LowerBracket(token));
                }

                lastAppendIndex = item.Item2 + 1;
            }

            if (lastAppendIndex < inputString.Length)
            {
                string s = inputString.Substring(lastAppendIndex, inputString.Length - lastAppendIndex);
                innerResult.Add(new StringToken(s));
            }

            result = innerResult;
            return true;
        }

        private IEnumerable<int> FindAllBrackets(string input)
        {
            int startIndex = 0;
            char[] chars = new[] { '{', '}' };

            while (startIndex < input.Length)
            {
                int foundindex = input.IndexOfAny(chars, startIndex);
                if (foundindex == -1)
                {
                    yield break;
                }
                else if (foundindex == 0)
                {
                    // Nothing precedes position 0; the search resumes at 2, passing over position
                    // 1 too.
                    startIndex += 2;
                    continue;
                }
                else
                {
                    // Unmarked opening brace: skipped, with the search start creeping forward one
                    // step per pass until past it.
                    if (input[foundindex] == '{' && (input[foundindex - 1] != '^' && input[foundindex - 1] != '_'))
                    {
                        startIndex = startIndex + 1;
                        continue;
                    }
                    else
                    {
                        startIndex = foundindex + 1;
                        yield return foundindex;
                    }
                }
            }
        }
    }
}
