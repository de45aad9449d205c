/*
 * Loads menu items from a comma-separated file into a list shared by all instances, and lets
 * callers pick one item by position or by ID into targetItem. getMenuItems reads the file. The
 * list and count are replaced only after the whole file has been read, so a read error leaves the
 * previous menu in place. Both lookups read that shared list, so they see whatever the most recent
 * load stored.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using System.Text;
using System.Text.RegularExpressions;

namespace Crestron.OrderingSystemEngine
{
    public struct ItemDataStructure { public string id; public string name; public string description; public string imageURL; }

    public class MenuManagerEngine
    {
        /// <summary>
        /// Static, so every instance sees the same menu. Slots past itemsCount hold default structs
        /// with null fields.
        /// </summary>
        private static ItemDataStructure[] _itemDataList = new ItemDataStructure[200];
        private static ushort _itemsCount;
        private ItemDataStructure _targetItem;
        /// <summary>
        /// Prefixed to each row's fourth field to build imageURL, so it must be set before loading.
        /// </summary>
        public string imageFolderPath;

        public MenuManagerEngine()
        {

        }

        public ushort itemsCount { get { return _itemsCount; } }
        public ItemDataStructure[] itemDataList { get { return _itemDataList; } }
        public ItemDataStructure targetItem { get { return _targetItem; } }

        private void ReadFile(string filePath)
        {
            String currentItemDataLine = "";
            bool isFileExist = File.Exists(filePath);

            int itemIndex;

            CrestronConsole.PrintLine("####################");
            CrestronConsole.PrintLine("##### SIMPL# LOG: File ({0}) Exist: {1}", filePath, isFileExist);
            CrestronConsole.PrintLine("####################");

            try
            {

                using StreamReader sr = new StreamReader(filePath, Encoding.Default);
                ItemDataStructure[] newItemDataList = new ItemDataStructure[200];

                for (itemIndex = 0; !sr.EndOfStream; )
                {
                    currentItemDataLine = sr.ReadLine();

                    // Splits on commas followed by an even number of double quotes up to the end
                    // of the line, that is, commas outside quoted fields. A quoted name or
                    // description can therefore contain commas.
                    string pattern = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))";
                    string[] lineElements = Regex.Split(currentItemDataLine, pattern);
                    
                    // Skips the header row (first field ID, in any case) and rows with fewer than
                    // four fields. An empty line splits into one field and is skipped.
                    if (lineElements[0].ToUpper() == "ID" || lineElements.Length < 4) continue;

                    newItemDataList[itemIndex].id = lineElements[0];
                    newItemDataList[itemIndex].imageURL = imageFolderPath + lineElements[3];
                    
                    string itemName = lineElements[1];
                    // Strips one pair of surrounding quotes, so "Tea, hot" becomes Tea, hot. Inner
                    // quotes are kept as they are.
                    if (itemName.StartsWith("\"") && itemName.EndsWith("\""))
                        newItemDataList[itemIndex].name = itemName.Substring(1, itemName.Length - 2);
                    else
                        newItemDataList[itemIndex].name = itemName;

                    string itemDescription = lineElements[2];
                    if (itemDescription.StartsWith("\"") && itemDescription.EndsWith("\""))
                        newItemDataList[itemIndex].description = itemDescription.Substring(1, itemDescription.Length - 2);
                    else
                        newItemDataList[itemIndex].description = itemDescription;

                    // More than 200 data rows overrun newItemDataList; the exception is caught
                    // below and the earlier list stays.
                    itemIndex++;
                }
                sr.Close();

                _itemDataList = newItemDataList;
                _itemsCount = Convert.ToUInt16(itemIndex);
            }
            catch (Exception e)
            {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error Reading Data from File ({0}): {1}", filePath, e.ToString());
                CrestronConsole.PrintLine("####################");
            }
        }

        public void getMenuItems(string menuDataFilePath)
        {
            ReadFile(menuDataFilePath);
        }

        public short getItemByIndex(int itemIndex) {
            // The index is checked against the loaded count, not the array size.
            if (itemIndex > -1 && itemIndex < _itemsCount) {
                _targetItem = itemDataList[itemIndex];
                return 1; // Successful Action
            }
            else
                return 0;
        }

        public short getItemByItemID(string itemID)
        {
            if (itemID.Length > 0)
            {
                // Scans all 200 slots, including unfilled ones, and stops at the first match. An
                // empty ID returns 0 without a scan.
                foreach (ItemDataStructure item in itemDataList)
                {
                    if (itemID == item.id)
                    {
                        _targetItem = item;
                        return 1; // Successful Action
                    }
                }
            }

            return 0; // Unsuccessful Action
        }
    }
}
