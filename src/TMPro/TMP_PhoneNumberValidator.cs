/*
 * A TextMeshPro input validator that accepts only digits and formats them as a phone number while
 * typing. Each accepted digit is appended to the end of the current text, with a parenthesis,
 * space or dash added at fixed lengths, and pos is moved past the result. Any other character is
 * rejected by returning the null character.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch < '0' || ch > '9') { return (char)0; }

            int length = text.Length;

            // The loop visits every index up to the current length, but only the case equal to
            // length appends. Earlier cases just overwrite pos, so pos ends at the value set by
            // that last case.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length) { text = "(" + ch; }
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) { text = text + ch; }
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) { text = text + ch; }
                        pos = 3;
                        break;
                    case 3:
                        // For example, typing 1, 2 and 3 into an empty field gives "(1", then
                        // "(12", then "(123) " with pos at 6. The next digit then reaches case 6
                        // and is appended with no separator.
                        if (i == length) { text = text + ch + ") "; }
                        pos = 6;
                        break;
                    // Cases 4, 5 and 9 apply only when the text ends just short of a separator,
                    // such as after a deletion, and they add the missing part before the digit.
                    case 4:
                        if (i == length) { text = text + ") " + ch; }
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) { text = text + " " + ch; }
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) { text = text + ch; }
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) { text = text + ch; }
                        pos = 8;
                        break;
                    case 8:
                        // In the usual flow, length 8 is "(123) 45", so this yields "(123) 456-"
                        // with pos at 10.
                        if (i == length) { text = text + ch + "-"; }
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) { text = text + "-" + ch; }
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) { text = text + ch; }
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) { text = text + ch; }
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) { text = text + ch; }
                        pos = 13;
                        break;
                    case 13:
                        if (i == length) { text = text + ch; }
                        pos = 14;
                        break;
                    // From length 14 on no case matches the length, so text is left unchanged here
                    // while ch is still returned.
                    default:
                        break;
                }
            }

            return ch;
        }
    }
}
