/*
 * Checks an activation key against a license key and a device serial number, and extracts a
 * licensed entries count from the license key. verifyActivationKey calls getActivationKey, which
 * slices the license key into fields, folds the serial number into 20 characters with
 * adjustHardwareIDString, and maps each character through one of eight character sets.
 * alphabitIndexForChar and charForAlphabitIndex convert between the characters 0-9 and A-Z and the
 * numbers 1 to 36. The entries count is stored while the key is computed and kept only when the
 * key matches, so entriesCount is meaningful only after verifyActivationKey has run.
 */
using System;
using Crestron.SimplSharp;
using System.Text;

namespace LicenseActivation {
    public class LicenseManager {
        private int _entriesCount;
        /// <summary>
        /// Static, so it is shared by every instance and reassigned by each constructor call.
        /// getActivationKey indexes a set with values 0 to 35, so each set must hold at least 36
        /// characters.
        /// </summary>
        private static string[] letterSetList;

        public LicenseManager()
        {
            _entriesCount = 0;
            letterSetList = new string[] {
                "<LETTER_SET_0>",
                "<LETTER_SET_1>",
                "<LETTER_SET_2>",
                "<LETTER_SET_3>",
                "<LETTER_SET_4>",
                "<LETTER_SET_5>",
                "<LETTER_SET_6>",
                "<LETTER_SET_7>"
            };
        }

        /// <summary>
        /// Maps '0'-'9' to 1-10 and 'A'-'Z' to 11-36. For example, '7' (code 55) gives 8 and 'C'
        /// (code 67) gives 13. Lowercase letters and any other character give 0.
        /// </summary>
        private int alphabitIndexForChar(char theChar)
        {
            int theCharCode;

            theCharCode = theChar;
            //Numbers 0 to 9 (charCode 48 - 57) -> 1 - 10

            if (theCharCode > 47 && theCharCode < 58)
            {
                return (theCharCode - 47);
            } else {
                //Letters A to Z (charCode 65 - 90) -> 11 - 36
                if (theCharCode > 64 && theCharCode < 91)
                {
                    return (theCharCode - 64 + 10);
                }
                else {
                    //Invalid Char
                    return (0);
                }
            }

        }

        /// <summary>
        /// Inverse of alphabitIndexForChar: 8 gives '7' and 13 gives 'C'. Any index outside 1 to 36
        /// gives '\0'.
        /// </summary>
        private char charForAlphabitIndex(int theIndex)
        {
            char resultChar;
            if (theIndex > 0 && theIndex < 11)
            {
                resultChar = (char)(theIndex + 47);
            } else {
                if (theIndex > 10 && theIndex < 37)
                {
                    resultChar = (char)(theIndex + 64 - 10);
                } else { 
                    resultChar = '\0';
                }
            }

            return resultChar;
        }

        /// <summary>
        /// Reads a two-character count as a two-digit number in base charSet.Length, using each
        /// character's position in the chosen set as its digit. With a 36-character set, positions
        /// 1 and 4 give 1 × 36 + 4 = 40. A character missing from the set contributes -1.
        /// </summary>
        public int getEntriesCount(string entriesCountString, int charSetIndex) {
            string charSet = letterSetList[charSetIndex];
            int entriesCount;

            entriesCount = charSet.IndexOf(entriesCountString.Substring(0, 1)) * charSet.Length;
            entriesCount += charSet.IndexOf(entriesCountString.Substring(1, 1));
            return entriesCount;
        }

        /// <summary>
        /// Folds hardwareID into exactly requiredLength characters. Output position i sums the
        /// alphabit values of hardwareID[i], hardwareID[i + requiredLength], and so on, each paired
        /// with adjustmentKey[0] or adjustmentKey[1] by the parity of that source index, so
        /// adjustmentKey needs at least two characters. Positions past the end of a short ID use
        /// charForAlphabitIndex(i) as a filler character. The sum is wrapped into 1 to 36 and
        /// turned back into a character: a sum of 40 gives (39 % 36) + 1 = 4, which is '3'.
        /// </summary>
        private string adjustHardwareIDString(string hardwareID, string adjustmentKey, int requiredLength) {
            int charIndex, selectedCharsValue;
            char charFromIndex, charForHighPriority;
            StringBuilder adjustedString = new StringBuilder();

            for (int i = 0; i < requiredLength; i++) {
                charIndex = i;
                selectedCharsValue = 0;
                if (charIndex >= hardwareID.Length)
                {
                    charFromIndex = charForAlphabitIndex(charIndex);
                    selectedCharsValue += alphabitIndexForChar(charFromIndex) + alphabitIndexForChar(adjustmentKey[charIndex % 2]);
                }
                else
                {
                    while (charIndex < hardwareID.Length)
                    {
                        charFromIndex = hardwareID[charIndex];
                        selectedCharsValue += alphabitIndexForChar(charFromIndex) + alphabitIndexForChar(adjustmentKey[charIndex % 2]);
                        charIndex += requiredLength;
                    }
                }

                charForHighPriority = charForAlphabitIndex((selectedCharsValue - 1) % 36 + 1);
                adjustedString.Append(charForHighPriority);
            }

            return adjustedString.ToString();
        }

        private string getActivationKey(string licenseKey, string hardwareID)
        {
            int activationStringIntCode;
            string activationString;
            StringBuilder activationKeyStringBuilder = new StringBuilder();

            // The license key layout is: characters 0-5 hold the entries-count field, character 6
            // picks the character set, 7-13 are a seven-character cipher key, and everything from
            // 14 on is the adjustment key. The key therefore needs at least 16 characters.
            string entriesCountPart = licenseKey.Substring(0, 6);
            string licenseKeyPart = licenseKey.Substring(14, (licenseKey.Length - 14));
            string charSetIndexPart = licenseKey.Substring(6, 1);
            // Masking the character code with 7 keeps the index in 0 to 7, matching the eight
            // sets, whatever character sits at position 6.
            int charSetIndex = charSetIndexPart.ToCharArray()[0] & 7;

            string cipherKey = licenseKey.Substring(7, 7);

            //Adjust hardware ID to 20 characters, using the licenseKeyPart as adjustment key
            string adjustedString = adjustHardwareIDString(hardwareID, licenseKeyPart, 20);
            for (int i = 0; i < adjustedString.Length; i++) {
                // Addition binds tighter than XOR, so this is (adjusted char + count char) ^
                // cipher char. Both operands are non-negative character codes, so the result is
                // non-negative and % 36 selects a position from 0 to 35 in the chosen set.
                activationStringIntCode = adjustedString[i] + entriesCountPart[i % entriesCountPart.Length] ^ cipherKey[i % cipherKey.Length];
                activationKeyStringBuilder.Append(letterSetList[charSetIndex][activationStringIntCode % 36]);
            }

            activationString = activationKeyStringBuilder.ToString();

            string countingPart = entriesCountPart.Substring(4, 2);
            // Only the last two characters of the count field carry the entries count. It is
            // stored here whether or not the key later matches.
            _entriesCount = getEntriesCount(countingPart, charSetIndex);

            return activationString;
        }

        public bool verifyActivationKey(string serialNumber, string licenseKey, string activationKey) {
            string originalActivationKey = getActivationKey(licenseKey, serialNumber);

            // The match is a substring test, so the supplied key passes when it appears anywhere
            // inside the computed 20-character key. On a mismatch the stored count is reset to 0.
            bool activationKeyVerified = originalActivationKey.Contains(activationKey);
            if (activationKeyVerified == false) _entriesCount = 0;

            return activationKeyVerified;
        }

        public int entriesCount { get { return _entriesCount; } }

    }
}
