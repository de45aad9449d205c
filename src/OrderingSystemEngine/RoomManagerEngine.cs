/*
 * Loads rooms (ID and name) from a comma-separated file into a list shared by all instances, and
 * selects one by ID into targetRoom. The list and count are replaced only after the whole file is
 * read, so a read error leaves the previous rooms in place.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using System.Text;

namespace Crestron.OrderingSystemEngine
{
    public struct RoomDataStructure { public string id; public string name; }

    public class RoomManagerEngine
    {
        /// <summary>
        /// Static and shared by all instances. It starts with 100 empty slots and is replaced by a
        /// 200-slot array on each successful load.
        /// </summary>
        private static RoomDataStructure[] _roomDataList = new RoomDataStructure[100];
        private static ushort _roomsCount;
        private RoomDataStructure _targetRoom;

        public RoomManagerEngine()
        {

        }

        public ushort roomsCount { get { return _roomsCount; } }
        public RoomDataStructure[] roomDataList { get { return _roomDataList; } }
        public RoomDataStructure targetRoom { get { return _targetRoom; } }

        private void ReadFile(string filePath) {
            String currentRoomDataLine = "";
            bool isFileExist = File.Exists(filePath);

            int roomIndex;

            CrestronConsole.PrintLine("####################");
            CrestronConsole.PrintLine("##### SIMPL# LOG: File ({0}) Exist: {1}", filePath, isFileExist);
            CrestronConsole.PrintLine("####################");
            
            try
            {
                using StreamReader sr = new StreamReader(filePath, Encoding.Default);
                RoomDataStructure[] newRoomDataList = new RoomDataStructure[200];
                                
                for (roomIndex = 0; !sr.EndOfStream; )
                {
                    currentRoomDataLine = sr.ReadLine();
                    
                    // Plain comma split with no quote handling, so a name containing a comma is
                    // cut at that comma. Only the first two fields are used.
                    string[] lineElements = currentRoomDataLine.Split(',');

                    // Skips the header row and lines with fewer than two fields, including empty
                    // lines.
                    if (lineElements[0].ToUpper() == "ID" || lineElements.Length < 2) continue;

                    newRoomDataList[roomIndex].id = lineElements[0];
                    newRoomDataList[roomIndex].name = lineElements[1];
                    // More than 200 data rows overrun the array; the exception is caught below and
                    // the earlier list stays.
                    roomIndex++;
                }
                sr.Close();

                _roomDataList = newRoomDataList;
                _roomsCount = Convert.ToUInt16(roomIndex);
            }
            catch (Exception e)
            {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error Reading Data from File ({0}): {1}", filePath, e.ToString());
                CrestronConsole.PrintLine("####################");
            }
        }

        private int getRoomIndex(string roomID) {
            int roomIndex = -1;

            // Scans every slot, not just the loaded count, and returns the first match or -1.
            for (int i = 0; i < _roomDataList.Length; i++) {
                if (_roomDataList[i].id == roomID) {
                    roomIndex = i;
                    break;
                }
            }
            return roomIndex;
        }

        public void getRoomsList(string roomDataFilePath) {
            ReadFile(roomDataFilePath);
        }

        /// <summary>
        /// Returns 1 and sets targetRoom when the ID is found. Otherwise returns 0 and leaves
        /// targetRoom unchanged.
        /// </summary>
        public int getRoomByRoomID(string roomID)
        {
            int roomIndex = getRoomIndex(roomID);

            if (roomIndex > -1)
            {
                _targetRoom = _roomDataList[roomIndex];
                return 1; // Successful Action
            }

            return 0;
        }
    }
}
