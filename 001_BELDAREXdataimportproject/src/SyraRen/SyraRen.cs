/*
 * Reads and edits a set of binary configuration files: either a QCC zip container or a bare QAP
 * header file with sibling Q02 to Q05 record files. openFile extracts a container into an "ext"
 * folder beside it, reads counts from fixed positions of the QAP header, parses the fixed-size
 * group, department, PLU and tax records into public lists, validates them, then creates or
 * refreshes a .SYN sync-info file inside the container. synchroniseConfiguration takes caller
 * lists passed in through the setSync methods, matches them record by record against the files,
 * rewrites records whose fields differ and rezips the folder over the container. Public methods
 * report failure by returning false and storing an entry of errorMessageList in lastErrorMessage,
 * read through getLastError. The QAP header must be read before any record file, because record
 * counts, scancode length and price decimals come from it.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SyraRen
{
    public class SyraRen
    {
        /// <summary>
        /// Pair held in errorMessageList, where ErrorCode always equals the entry's index; because
        /// it is a struct, lastErrorMessage keeps its own copy of the chosen entry.
        /// </summary>
        public struct ErrorMessage
        {
            public int ErrorCode;
            public string Message;
        }

        /// <summary>
        /// Extensions the reader recognises; the member names double as extension text (e.g. "*." +
        /// QAP gives "*.QAP"), and filetypeString maps upper-case extension strings back to them.
        /// Q02 to Q05 are imported and synchronised as group, department, PLU and tax files, while
        /// QAP and Q01 fall through both switches.
        /// </summary>
        private enum BELDAREXFileType : int
        {
            QAP,
            Q01,
            Q02,
            Q03,
            Q04,
            Q05,
        }

        /// <summary>
        /// Chooses which record file synchroniseConfiguration rewrites; ALL additionally requires
        /// all four sync lists to be non-empty in checkListsForSync.
        /// </summary>
        public enum SyncData : int
        {
            ALL,
            GROUP,
            DEPARTMENT,
            PLU,
            TAX
        }

        /// <summary>
        /// Chooses which timestamp setSyncDates sets to the current time: the read time when a
        /// container is opened, the sync time after a successful synchronisation.
        /// </summary>
        private enum SyncDateType : int
        {
            READDATETIME,
            SYNCDATETIME,
        }
        #region Class Members

        #region QPData Class
        /// <summary>
        /// One article record. The defaults (empty string, Int32.MinValue, NaN, null) act as "not
        /// given": during synchronisation such fields are left as the file has them, so a caller
        /// fills only what should change. scancode is also the key matching a sync entry to a file
        /// record.
        /// </summary>
        public class QPLUData
        {
            public string scancode = string.Empty;
            public string caption = string.Empty;
            public string caption_2 = string.Empty;
            public int departmentLink = Int32.MinValue;
            public int departmentLink_2 = Int32.MinValue;
            public int groupLink = Int32.MinValue;
            /// <summary>
            /// Twenty price levels after import, already divided by the header's decimal count; in
            /// a sync entry a NaN level leaves that level in the file as it is.
            /// </summary>
            public double[] price = null;
            public double cost_price = Double.NaN;
            public double inventory = Double.NaN;
            public double min_inventory = Double.NaN;

            /// <summary>
            /// Tax IDs 1 to 8 taken from the record's tax bitmask, bit k giving ID k+1; e.g. {1,3}
            /// corresponds to the byte 0x05.
            /// </summary>
            public List<int> taxLinkList = null;
        }
        #endregion
        #region QGroupData Class
        /// <summary>
        /// idNumber is the 1-based position of the record in the group file; synchronisation
        /// matches on it, and an empty caption in a sync entry means no change.
        /// </summary>
        public class QGroupData
        {
            public int idNumber = Int32.MinValue;
            public string caption = string.Empty;
        }
        #endregion
        #region QDepartmentData Class
        /// <summary>
        /// In a sync entry the group links are written only when greater than zero and taxLinkList
        /// only when non-null and non-empty.
        /// </summary>
        public class QDepartmentData
        {
            public int idNumber = Int32.MinValue;
            public string caption = string.Empty;
            public int groupLink = Int32.MinValue;
            public int groupLink_2 = Int32.MinValue;
            public List<int> taxLinkList = null;
        }
        #endregion
        #region QTaxData Class
        /// <summary>
        /// rate is a percentage stored in the file in hundredths, so 1900 in the file becomes 19.0
        /// here.
        /// </summary>
        public class QTaxData
        {
            public int idNumber = Int32.MinValue;
            public string caption = string.Empty;
            public double rate = Double.NaN;
        }
        #endregion
        #region QApplicationData Class
        /// <summary>
        /// Header values of a QAP file. resetApplicationData puts -1 in every field before import
        /// and checkApplicationData rejects any field still at -1; scancodeLength counts BCD
        /// digits, not bytes.
        /// </summary>
        public class QApplicationData
        {
            public int decimalSignCounter = Int32.MinValue;
            public int numberOfPriceLevel = Int32.MinValue;
            public int numberOfPlu = Int32.MinValue;
            public int scancodeLength = Int32.MinValue;
            public int numberOfGroups = Int32.MinValue;
            public int numberOfDepartments = Int32.MinValue;
            public int numberOfTaxes = Int32.MinValue;
        }
        #endregion

        /// <summary>
        /// Indexing with an unknown or lower-case extension throws KeyNotFoundException, which the
        /// import and sync loops catch to skip files that are not part of the configuration.
        /// </summary>
        private Dictionary<string, BELDAREXFileType> filetypeString;
        /// <summary>
        /// Header of the opened configuration; its counts bound the import loops, which is why
        /// openFile reads the QAP file before the record files.
        /// </summary>
        private QApplicationData applicationData;

        /// <summary>
        /// Filled by openFile and cleared in place at the start of each open, so references handed
        /// out by the getters see the new content instead of keeping the old one.
        /// </summary>
        private List<QPLUData> pluList;
        private List<QGroupData> groupList;
        private List<QTaxData> taxList;
        private List<QDepartmentData> departmentList;
        /// <summary>
        /// Set only by determineSyncInfo and null until a container with a .SYN file has been
        /// opened or synchronised; synchroniseConfiguration compares its idHash with the caller's
        /// syncID.
        /// </summary>
        SyncInformation syncInformation;

        /// <summary>
        /// Header of the file being synchronised, created by resetSyncApplicationData; getScancode
        /// and getPLUPrice use it in sync mode and setPLUPrice uses it in every call.
        /// </summary>
        private QApplicationData syncApplicationData;
        /// <summary>
        /// Caller lists stored by reference through the setSync methods; null until set or until
        /// clearSynchroniseLists creates empty ones.
        /// </summary>
        private List<QGroupData> syncGroupList;
        private List<QDepartmentData> syncDepartmentList;
        private List<QPLUData> syncPLUList;
        private List<QTaxData> syncTaxList;
        /// <summary>
        /// Extraction folder ending in a directory separator, or empty when nothing is extracted. A
        /// non-empty value is what lets the .SYN and rezip steps run; the public methods reset it
        /// to empty on their normal exits.
        /// </summary>
        private string extractArchivPath;

        /// <summary>
        /// Must lie in the same folder as the executing assembly; checkZipLibrary looks for it
        /// before every zip operation.
        /// </summary>
        private static string zipLibraryName = "DotNetZip.dll";

        #endregion

        #region ErrorMessages

        #region ErrorCodes
        /// <summary>
        /// Each code is also the index of its entry in errorMessageList; ERROR_MESSAGE_LIST_LENGTH
        /// must stay one above the highest code, because setErrorMessageInList allocates exactly
        /// that many entries and a larger index would throw.
        /// </summary>
        private const int
            ERROR_MESSAGE_No_Error = 0,
            ERROR_MESSAGE_No_File_Or_File_Not_Exist = 1,
            ERROR_MESSAGE_File_Not_Valid = 2,
            ERROR_MESSAGE_Not_Found_Ionic_ZipLibrary = 3,
            ERROR_MESSAGE_ExtractArchive_Not_Exist = 4,
            ERROR_MESSAGE_Failed_Get_ApplicationData = 5,
            ERROR_MESSAGE_Failed_Get_GroupData = 6,
            ERROR_MESSAGE_Failed_Get_DepartmentData = 7,
            ERROR_MESSAGE_Failed_Get_PLUData = 8,
            ERROR_MESSAGE_Failed_Get_TaxData = 9,
            ERROR_MESSAGE_Failed_Open_ExtractArchive = 10,
            ERROR_MESSAGE_Configuration_Is_Locked = 11,
            ERROR_MESSAGE_Sync_GroupFile_Not_Found = 12,
            ERROR_MESSAGE_Sync_DepartmentFile_Not_Found = 13,
            ERROR_MESSAGE_Sync_PLUFile_Not_Found = 14,
            ERROR_MESSAGE_Sync_TaxFile_Not_Found = 15,
            ERROR_MESSAGE_QAP_No_Sync_Group = 16,
            ERROR_MESSAGE_QAP_No_Sync_Department = 17,
            ERROR_MESSAGE_QAP_No_Sync_PLU = 18,
            ERROR_MESSAGE_QAP_No_Sync_Tax = 19,
            ERROR_MESSAGE_No_Files_Found_To_Zip = 20,
            ERROR_MESSAGE_No_Files_To_Add = 21,
            ERROR_MESSAGE_No_SyncInfo_Found = 22,
            ERROR_MESSAGE_SyncID_Not_Correct = 23,
            ERROR_MESSAGE_Failed_Access_Configuration = 24,

            ERROR_MESSAGE_LIST_LENGTH = 25;
        #endregion

        #region ErrorMessageList
        /// <summary>
        /// Built once by setErrorMessageInList in the constructor and indexed by the codes above.
        /// </summary>
        private ErrorMessage[] errorMessageList;
        #endregion

        #region LastError
        /// <summary>
        /// Reset to "No Error" at the start of openFile and synchroniseConfiguration; every failing
        /// check overwrites it, so only the most recent failure is kept.
        /// </summary>
        private ErrorMessage lastErrorMessage;
        #endregion

        #endregion

        /// <summary>
        /// The error table is built before lastErrorMessage is set because that assignment reads
        /// from it. A missing zip library is only recorded in lastErrorMessage; construction still
        /// succeeds and each zip operation checks again.
        /// </summary>
        public SyraRen()
        {
            filetypeString = new Dictionary<string, BELDAREXFileType>();
            filetypeString.Add("QAP", BELDAREXFileType.QAP);
            filetypeString.Add("Q01", BELDAREXFileType.Q01);
            filetypeString.Add("Q02", BELDAREXFileType.Q02);
            filetypeString.Add("Q03", BELDAREXFileType.Q03);
            filetypeString.Add("Q04", BELDAREXFileType.Q04);
            filetypeString.Add("Q05", BELDAREXFileType.Q05);


            applicationData = new QApplicationData();

            pluList = new List<QPLUData>();
            groupList = new List<QGroupData>();
            taxList = new List<QTaxData>();
            departmentList = new List<QDepartmentData>();

            setErrorMessageInList();

            lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_Error];
            
            //Check if the "zipLibraryName" exist
            checkZipLibrary();
        }

        /// <summary>
        /// Returns the internal list itself, not a copy; the next openFile empties and refills this
        /// same object.
        /// </summary>
        public List<QPLUData> getPLUList()
        {
            return pluList;
        }
        /// <summary>
        /// Stores the caller's list by reference, so clearSynchroniseLists later empties the
        /// caller's own list. Entries are matched by scancode, or by the 1-based record index as
        /// text when the header has scancodes switched off.
        /// </summary>
        public void setSyncPLUList(List<QPLUData> syncPLUData)
        {
            this.syncPLUList = syncPLUData;
        }

        public List<QGroupData> getGroupList()
        {
            return groupList;
        }
        /// <summary>
        /// Entries are matched by idNumber, the 1-based record position in the group file.
        /// </summary>
        public void setSyncGroupList(List<QGroupData> syncGroupData)
        {
            this.syncGroupList = syncGroupData;
        }

        public List<QTaxData> getTaxList()
        {
            return taxList;
        }
        public void setSyncTaxList(List<QTaxData> syncTaxData)
        {
            this.syncTaxList = syncTaxData;
        }

        public List<QDepartmentData> getDepartmentList()
        {
            return departmentList;
        }
        public void setSyncDepartmentList(List<QDepartmentData> syncDepartmentData)
        {
            this.syncDepartmentList = syncDepartmentData;
        }

        public QApplicationData getApplicationData()
        {
            return applicationData;
        }

        /// <summary>
        /// Null before any successful determineSyncInfo call.
        /// </summary>
        public SyncInformation getSychroniseInformation()
        {
            return this.syncInformation;
        }

        public ErrorMessage getLastError()
        {
            return lastErrorMessage;
        }

        /// <summary>
        /// Returned array is indexed by error code, so entry n has ErrorCode n.
        /// </summary>
        public ErrorMessage[] getAllPossibleErrors()
        {
            return this.errorMessageList;
        }

        /// <summary>
        /// Returns true when the configuration was read and validated. Steps: reset state, accept
        /// only QCC or QAP, check the lock file and extract a container, read the QAP header,
        /// import the sibling record files, validate, then create or refresh the .SYN file and load
        /// it.
        /// </summary>
        public bool openFile(string fullFilePath)
        {
            try
            {
                Console.WriteLine("Open File...START");
                //
                //Clear Last Error
                //
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_Error];

                // Cleared so the later steps can tell whether this call extracted an archive.
                this.extractArchivPath = string.Empty;
                //
                //Check if the filepath exist
                //
                if (fullFilePath.Length > 0 && File.Exists(fullFilePath))
                {
                    //
                    //Reset the Import-List


                    resetApplicationData();

                    // The header gets its -1 markers and the four lists are emptied before
                    // reading, so data from a previous open cannot survive a failed one.
                    clearImportLists();
                    //
                    // Is File valid
                    //
                    FileInfo thisFileInfo = new FileInfo(fullFilePath);
                    // Extension includes the dot, so Substring(1) strips it and ToUpper lets
                    // "config.qcc" match; a path without an extension makes Substring throw, which
                    // ends in the outer catch.
                    string thisExtention = thisFileInfo.Extension.Substring(1).ToUpper();

                    string[] filesToImport;
                    // Only a QCC container or a bare QAP header is accepted as entry point.
                    if (thisExtention.ToUpper() != "QCC" && thisExtention.ToUpper() != "QAP")
                    {
                        lastErrorMessage = errorMessageList[ERROR_MESSAGE_File_Not_Valid];

                        return false; 
                    }

                    //
                    // Extract archiv if extension QCC
                    //
                    if (thisExtention.ToUpper() == "QCC")
                    {
                        //
                        // Check if the file is currently in use from BELDAREX.
                        //
                        if (!isConfigurationUnlocked(thisFileInfo.FullName))
                        {
                            // isConfigurationUnlocked has already set Configuration_Is_Locked;
                            // nothing is extracted yet, so there is nothing to clean up.
                            return false;
                        }

                        // On success extractArchiv has set extractArchivPath to the "ext" folder
                        // beside the container.
                        if (!extractArchiv(thisFileInfo))
                        {
                            return false;
                        }
                        // The first QAP file in the extracted folder becomes the header file; its
                        // base name is then used to find the record files next to it.
                        string extractFilter = "*." + BELDAREXFileType.QAP;
                        filesToImport = Directory.GetFiles(this.extractArchivPath, extractFilter);
                        if (filesToImport.Length > 0)
                        {
                            thisFileInfo = new FileInfo(filesToImport[0]);
                            thisExtention = thisFileInfo.Extension.Substring(1).ToUpper();
                            
                        }
                        else
                        {
                            deleteExtractArchive();
                            this.extractArchivPath = string.Empty;
                            lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Open_ExtractArchive];
                            return false;
                        }
                    }

                    //
                    //Import the Application Data (QAP)
                    //
                    if (filetypeString[thisExtention] == BELDAREXFileType.QAP)
                    {
                        // The indexer works here because thisExtention is upper-case and is QAP,
                        // either from the earlier check or after extraction.
                        importQAPData(thisFileInfo.FullName);
                    }

                    // For "CONFIG.QAP" the filter is "CONFIG.*", which picks up CONFIG.Q02 to
                    // CONFIG.Q05 and the QAP file itself in the same folder.
                    string fileFilter = thisFileInfo.Name.Substring(0, thisFileInfo.Name.LastIndexOf('.')) + ".*";
                    filesToImport = Directory.GetFiles(thisFileInfo.DirectoryName, fileFilter);

                    foreach (string eachfile in filesToImport)
                    {
                        FileInfo fileInfo = new FileInfo(eachfile);
                        string extention = string.Empty;
                        if (fileInfo.Extension != string.Empty)
                            extention = fileInfo.Extension.Substring(1);
                        try
                        {
                            // QAP and Q01 match no case and are passed over; an extension not in
                            // filetypeString throws and is handled below.
                            switch (filetypeString[extention])
                            {
                                case BELDAREXFileType.Q02: importGroupData(fileInfo.FullName);
                                    break;
                                case BELDAREXFileType.Q03: importDepartmentData(fileInfo.FullName);
                                    break;
                                case BELDAREXFileType.Q04: importPLUData(fileInfo.FullName);
                                    break;
                                case BELDAREXFileType.Q05: importTaxData(fileInfo.FullName);
                                    break;
                            }
                        }
                        catch (Exception exp)
                        {
                            Console.WriteLine("Exception: " + exp.Message);
                            // An exception for a known extension means a record file could not be
                            // read, so the whole open is abandoned; unknown extensions are only
                            // logged and the loop goes on.
                            if (filetypeString.ContainsKey(extention))
                            {
                                deleteExtractArchive();
                                this.extractArchivPath = string.Empty;
                                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Access_Configuration];
                                return false;
                            }
                            Console.WriteLine("File with the Extention " + extention + " are not in use for import");
                        }
                    }

                    //
                    // Validated the imported data
                    //
                    if (!checkImportedData())
                    {
                        // checkImportedData has set the error; it demands a complete header and at
                        // least one group, department, PLU and tax entry.
                        deleteExtractArchive();
                        this.extractArchivPath = string.Empty;
                        return false;
                    }

                    //
                    // Generate or read SynchronisationData
                    //
                    if (generateSyncInfo(new FileInfo(fullFilePath), false))
                    {
                        // The .SYN data is loaded only after it was created or refreshed and
                        // written into the container. For a bare QAP file extractArchivPath is
                        // empty, so generateSyncInfo sets Failed_Get_ApplicationData in
                        // lastErrorMessage while openFile still returns true.
                        determineSyncInfo(new FileInfo(fullFilePath));
                    }

                }
                else
                {
                    // The path is empty or no such file exists.
                    deleteExtractArchive();
                    this.extractArchivPath = string.Empty;
                    lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_File_Or_File_Not_Exist];

                    return false;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("Exception: {0}", exp.Message);
                if (exp.InnerException != null)
                    Console.WriteLine("Inner Exception: {0}", exp.InnerException.Message);
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Access_Configuration];
                return false;
            }
            // The extracted folder is removed; the parsed data stays in the lists.
            deleteExtractArchive();
            this.extractArchivPath = string.Empty;
            Console.WriteLine("OPEN File done....");
            return true;
        }

        /// <summary>
        /// Writes the caller's sync lists into the configuration files and returns true only when
        /// synchroniseData succeeded. For a container, the extracted folder is patched and zipped
        /// back over the container file with a new sync time; for a bare QAP file the sibling
        /// record files are patched in place.
        /// </summary>
        public bool synchroniseConfiguration(string fullFilePath, SyraRen.SyncData syncData ,string syncID)
        {
            try
            {
                Console.WriteLine("Synchronise Config....START");

                string[] filesToImport = null;
                this.extractArchivPath = string.Empty;
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_Error];

                //
                // Check if Syncronise List ok
                //
                if (!checkListsForSync(syncData))
                    return false;

                // The sync lists were checked above, so empty lists fail before any file is
                // touched. If the path does not exist, filesToImport stays null, nothing is
                // synchronised, and with an empty syncID the method returns false while
                // lastErrorMessage still reads "No Error".
                if (fullFilePath.Length > 0 && File.Exists(fullFilePath))
                {
                    FileInfo thisFileInfo = new FileInfo(fullFilePath);
                    string thisExtention = thisFileInfo.Extension.Substring(1).ToUpper();
                    //
                    // Is File valid
                    //
                    if (thisExtention.ToUpper() != "QCC" && thisExtention.ToUpper() != "QAP")
                    {
                        lastErrorMessage = errorMessageList[ERROR_MESSAGE_File_Not_Valid];

                        return false;
                    }
                    //
                    // Extract archiv if extension QCC
                    //
                    if (thisExtention.ToUpper() == "QCC")
                    {
                        //
                        // Check if the file is currently in use from BELDAREX.
                        //
                        if (!isConfigurationUnlocked(thisFileInfo.FullName))
                        {
                            // isConfigurationUnlocked has already set the error; a lock file
                            // blocks writing as well as reading.
                            return false;
                        }

                        if (!extractArchiv(thisFileInfo))
                        {
                            return false;
                        }
                        // Same header lookup as in openFile: the first QAP file in the extracted
                        // folder.
                        string extractFilter = "*." + BELDAREXFileType.QAP;
                        filesToImport = Directory.GetFiles(this.extractArchivPath, extractFilter);
                        if (filesToImport.Length > 0)
                        {
                            thisFileInfo = new FileInfo(filesToImport[0]);
                            thisExtention = thisFileInfo.Extension.Substring(1).ToUpper();
                            
                        }
                        else
                        {
                            deleteExtractArchive();
                            this.extractArchivPath = string.Empty;
                            lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Open_ExtractArchive];

                            return false;
                        }
                    }


                    //
                    //Import the Application Data (QAP)
                    //
                    if (filetypeString[thisExtention] == BELDAREXFileType.QAP)
                    {
                        // The sync header is read from the file being changed, so record counts,
                        // scancode length and price decimals here come from that file, not from
                        // applicationData.
                        resetSyncApplicationData();
                        importSyncQAPData(thisFileInfo.FullName);
                    }

                    // Sibling record files share the header's base name, e.g. "CONFIG.*".
                    string fileFilter = thisFileInfo.Name.Substring(0, thisFileInfo.Name.LastIndexOf('.')) + ".*";
                    filesToImport = Directory.GetFiles(thisFileInfo.DirectoryName, fileFilter);
                }
                //
                //
                // SynchronisationID is correct?
                //
                if (syncID != string.Empty)
                {
                    // A non-empty syncID must equal the idHash of the container's .SYN file. With
                    // a bare QAP file extractArchivPath is empty, so determineSyncInfo fails and
                    // any non-empty syncID is rejected.
                    if (!determineSyncInfo(new FileInfo(fullFilePath)))
                    {
                        deleteExtractArchive();
                        this.extractArchivPath = string.Empty;
                        return false;
                    }

                    if (syncID != syncInformation.idHash)
                    {
                        deleteExtractArchive();
                        this.extractArchivPath = string.Empty;
                        lastErrorMessage = errorMessageList[ERROR_MESSAGE_SyncID_Not_Correct];
                        return false;
                    }                       
                        
                }

                // Holds synchroniseData's result, which is true when the selected files were
                // processed without failure.
                bool errorOccured = false;
                if (filesToImport != null)
                {
                    errorOccured = synchroniseData(filesToImport, syncData);
                }
                
                // Rezipping happens only after success and only for an extracted container.
                // setSyncDates first stores the new sync time in the extracted .SYN file so that
                // zipArchiv packs it, and determineSyncInfo then refreshes syncInformation.
                if (errorOccured && this.extractArchivPath != string.Empty)
                {
                    if (setSyncDates(new FileInfo(fullFilePath), SyncDateType.SYNCDATETIME))
                        determineSyncInfo(new FileInfo(fullFilePath));

                    // Replaces the container file with the whole extracted folder, including the
                    // patched record files.
                    zipArchiv(this.extractArchivPath, fullFilePath);
                }

                // The extracted copy is no longer needed once it has been zipped back or left
                // unchanged.
                deleteExtractArchive();
                this.extractArchivPath = string.Empty;
                Console.WriteLine("Synchronise Config....DONE");
                return errorOccured;
            }
            catch (Exception exp)
            {
                Console.WriteLine("Exception: {0}", exp.Message);
                if (exp.InnerException != null)
                    Console.WriteLine("Inner Exception: {0}", exp.InnerException.Message);
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Access_Configuration];
                return false;
            }
        }

        /// <summary>
        /// Empties the lists in place when set, which empties the caller's own lists passed to the
        /// setSync methods, or creates empty ones; checkListsForSync then fails until new entries
        /// are added.
        /// </summary>
        public void clearSynchroniseLists()
        {
            if (this.syncGroupList != null)
                this.syncGroupList.Clear();
            else
                this.syncGroupList = new List<QGroupData>();

            if (this.syncDepartmentList != null)
                this.syncDepartmentList.Clear();
            else
                this.syncDepartmentList = new List<QDepartmentData>();

            if (this.syncPLUList != null)
                this.syncPLUList.Clear();
            else
                this.syncPLUList = new List<QPLUData>();

            if (this.syncTaxList != null)
                this.syncTaxList.Clear();
            else
                this.syncTaxList = new List<QTaxData>();
        }
        #region Private

        #region Initializes
        
        /// <summary>
        /// Fills one entry per code, each entry's ErrorCode matching its array index, so a code can
        /// be looked up directly.
        /// </summary>
        private void setErrorMessageInList()
        {
            errorMessageList = new ErrorMessage[ERROR_MESSAGE_LIST_LENGTH];

            errorMessageList[ERROR_MESSAGE_No_Error].ErrorCode = ERROR_MESSAGE_No_Error;
            errorMessageList[ERROR_MESSAGE_No_Error].Message = "No Error";



            errorMessageList[ERROR_MESSAGE_No_File_Or_File_Not_Exist].ErrorCode = ERROR_MESSAGE_No_File_Or_File_Not_Exist;
            errorMessageList[ERROR_MESSAGE_No_File_Or_File_Not_Exist].Message = "No valid file or file don´t exist";

            errorMessageList[ERROR_MESSAGE_File_Not_Valid].ErrorCode = ERROR_MESSAGE_File_Not_Valid;
            errorMessageList[ERROR_MESSAGE_File_Not_Valid].Message = "Committed file is not a BELDAREX archiv or application file";

            errorMessageList[ERROR_MESSAGE_Not_Found_Ionic_ZipLibrary].ErrorCode = ERROR_MESSAGE_Not_Found_Ionic_ZipLibrary;
            // The message includes zipLibraryName so the caller sees which file is missing.
            errorMessageList[ERROR_MESSAGE_Not_Found_Ionic_ZipLibrary].Message = "Library \"" + zipLibraryName + "\" couldn´t found, is necessary for unzip the archive files";

            errorMessageList[ERROR_MESSAGE_ExtractArchive_Not_Exist].ErrorCode = ERROR_MESSAGE_ExtractArchive_Not_Exist;
            errorMessageList[ERROR_MESSAGE_ExtractArchive_Not_Exist].Message = "BELDAREX archiv file don´t exist";


            errorMessageList[ERROR_MESSAGE_Failed_Get_ApplicationData].ErrorCode = ERROR_MESSAGE_Failed_Get_ApplicationData;
            errorMessageList[ERROR_MESSAGE_Failed_Get_ApplicationData].Message = "Found no application dataset or the data are invalid";

            errorMessageList[ERROR_MESSAGE_Failed_Get_GroupData].ErrorCode = ERROR_MESSAGE_Failed_Get_GroupData;
            errorMessageList[ERROR_MESSAGE_Failed_Get_GroupData].Message = "Found no groupdata or it exist no groupdata.";

            errorMessageList[ERROR_MESSAGE_Failed_Get_DepartmentData].ErrorCode = ERROR_MESSAGE_Failed_Get_DepartmentData;
            errorMessageList[ERROR_MESSAGE_Failed_Get_DepartmentData].Message = "Found no departmentdata or it exist no departmentdata.";

            errorMessageList[ERROR_MESSAGE_Failed_Get_PLUData].ErrorCode = ERROR_MESSAGE_Failed_Get_PLUData;
            errorMessageList[ERROR_MESSAGE_Failed_Get_PLUData].Message = "Found no pludata or it exist no pludata.";

            errorMessageList[ERROR_MESSAGE_Failed_Get_TaxData].ErrorCode = ERROR_MESSAGE_Failed_Get_TaxData;
            errorMessageList[ERROR_MESSAGE_Failed_Get_TaxData].Message = "Found no taxdata or it exist no taxdata.";

            errorMessageList[ERROR_MESSAGE_Failed_Open_ExtractArchive].ErrorCode = ERROR_MESSAGE_Failed_Open_ExtractArchive;
            errorMessageList[ERROR_MESSAGE_Failed_Open_ExtractArchive].Message = "Failed to open the archive file.";

            errorMessageList[ERROR_MESSAGE_Configuration_Is_Locked].ErrorCode = ERROR_MESSAGE_Configuration_Is_Locked;
            errorMessageList[ERROR_MESSAGE_Configuration_Is_Locked].Message = "Synchronise not possible, container is already use by another program.";

            errorMessageList[ERROR_MESSAGE_Sync_GroupFile_Not_Found].ErrorCode = ERROR_MESSAGE_Sync_GroupFile_Not_Found;
            errorMessageList[ERROR_MESSAGE_Sync_GroupFile_Not_Found].Message = "Groupfile in the configuration couldn´t be found.";

            errorMessageList[ERROR_MESSAGE_Sync_DepartmentFile_Not_Found].ErrorCode = ERROR_MESSAGE_Sync_DepartmentFile_Not_Found;
            errorMessageList[ERROR_MESSAGE_Sync_DepartmentFile_Not_Found].Message = "Departmentfile in the configuration couldn´t be found.";

            errorMessageList[ERROR_MESSAGE_Sync_PLUFile_Not_Found].ErrorCode = ERROR_MESSAGE_Sync_PLUFile_Not_Found;
            errorMessageList[ERROR_MESSAGE_Sync_PLUFile_Not_Found].Message = "PLU-file in the configuration couldn´t be found.";

            errorMessageList[ERROR_MESSAGE_Sync_TaxFile_Not_Found].ErrorCode = ERROR_MESSAGE_Sync_TaxFile_Not_Found;
            errorMessageList[ERROR_MESSAGE_Sync_TaxFile_Not_Found].Message = "Taxfile in the configuration couldn´t be found.";

            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Group].ErrorCode = ERROR_MESSAGE_QAP_No_Sync_Group;
            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Group].Message = "No valid entries for synchronise group dataset";

            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Department].ErrorCode = ERROR_MESSAGE_QAP_No_Sync_Department;
            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Department].Message = "No valid entries for synchronise department dataset";

            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_PLU].ErrorCode = ERROR_MESSAGE_QAP_No_Sync_PLU;
            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_PLU].Message = "No valid entries for synchronise plu dataset";

            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Tax].ErrorCode = ERROR_MESSAGE_QAP_No_Sync_Tax;
            errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Tax].Message = "No valid entries for synchronise tax dataset";

            errorMessageList[ERROR_MESSAGE_No_Files_Found_To_Zip].ErrorCode = ERROR_MESSAGE_No_Files_Found_To_Zip;
            errorMessageList[ERROR_MESSAGE_No_Files_Found_To_Zip].Message = "No Files found for create synchronise zentetia config container (qcc).";

            errorMessageList[ERROR_MESSAGE_No_Files_To_Add].ErrorCode = ERROR_MESSAGE_No_Files_To_Add;
            errorMessageList[ERROR_MESSAGE_No_Files_To_Add].Message = "Can't add file to the configuration. Because configuration or file for adding don´t exist.";

            errorMessageList[ERROR_MESSAGE_No_SyncInfo_Found].ErrorCode = ERROR_MESSAGE_No_SyncInfo_Found;
            errorMessageList[ERROR_MESSAGE_No_SyncInfo_Found].Message = "No file with synchronization information found.";

            errorMessageList[ERROR_MESSAGE_SyncID_Not_Correct].ErrorCode = ERROR_MESSAGE_SyncID_Not_Correct;
            errorMessageList[ERROR_MESSAGE_SyncID_Not_Correct].Message = "The synchronise ID for the configuration is not correct!";

            errorMessageList[ERROR_MESSAGE_Failed_Access_Configuration].ErrorCode = ERROR_MESSAGE_Failed_Access_Configuration;
            errorMessageList[ERROR_MESSAGE_Failed_Access_Configuration].Message = "Failed to read or write the configuration files.";

        }

        #endregion
        #region SynchronisationInfo

        /// <summary>
        /// The .SYN file sits next to the extracted QAP file with the same base name, e.g.
        /// ext/CONFIG.QAP gives ext/CONFIG.SYN. A new file gets a new ID derived from the
        /// container's name and the current read time; an existing file, unless overwriting is
        /// requested, only gets its read time refreshed. Either way the result is written into the
        /// container and that write decides the return value.
        /// </summary>
        private bool generateSyncInfo(FileInfo configFile, bool overwriteExistingFile)
        {
            if (this.extractArchivPath != string.Empty)
            {
                string syncInfofilename = getApplicationFilename() + ".SYN";
                //
                // If the file does not exist or the generation is request than generate.
                //
                if (!File.Exists(syncInfofilename) || overwriteExistingFile)
                {
                    // Called from openFile with overwriteExistingFile false, so an existing ID in
                    // the container is kept.
                    SyncInfoHandling syncInfo = new SyncInfoHandling();
                    syncInfo.generateNewID(configFile.Name);
                    syncInfo.setLastReadTime(DateTime.Now);
                    syncInfo.saveSyncDataInFile(syncInfofilename);

                    //
                    // write back to the archiv
                    //
                    return addFileToZipArchiv(configFile.FullName, syncInfofilename);
                }
                else
                {
                    // Existing .SYN: only the read time changes, through the same load, stamp,
                    // save and write-back sequence.
                    return setSyncDates(configFile, SyncDateType.READDATETIME);
                }
            }
            // Without an extracted folder there is no .SYN file to create or update.
            lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_ApplicationData];
            return false;
        }

        /// <summary>
        /// Loads the extracted .SYN file into syncInformation; unlike setSyncDates it writes
        /// nothing back to the container.
        /// </summary>
        private bool determineSyncInfo(FileInfo configFile)
        {
            if (this.extractArchivPath != string.Empty)
            {
                string syncInfofilename = getApplicationFilename() + ".SYN";
                //
                // Read the synchronisation information if the file exists.
                //
                if (File.Exists(syncInfofilename))
                {
                    //
                    // There exist the Info File
                    //
                    SyncInfoHandling syncInfo = new SyncInfoHandling();
                    syncInfo.loadSyncDataFromFile(syncInfofilename);
                    // Replaces any syncInformation held from an earlier call.
                    this.syncInformation = syncInfo.getSyncroniseInformation();
                    return true;
                }
                else
                {
                    lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_SyncInfo_Found];
                }
            }
            else
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_ApplicationData];
            }

            return false;
        }

        /// <summary>
        /// Loads the .SYN file, stamps the chosen time, saves it in the extracted folder and adds
        /// it to the container, so the extracted copy and the container hold the same data; returns
        /// the result of that container write.
        /// </summary>
        private bool setSyncDates(FileInfo configFile, SyncDateType dateType)
        {
            if (this.extractArchivPath != string.Empty)
            {
                string syncInfofilename = getApplicationFilename() + ".SYN";

                if (File.Exists(syncInfofilename))
                {
                    //
                    // Load the Synchronisation Information
                    //
                    SyncInfoHandling syncInfo = new SyncInfoHandling();
                    // The existing contents are loaded first so that the ID and the other
                    // timestamp survive the save.
                    syncInfo.loadSyncDataFromFile(syncInfofilename);
                    //
                    // Definition of the ReadTime or SyncTime
                    //
                    switch (dateType)
                    {
                        case SyncDateType.READDATETIME: syncInfo.setLastReadTime(DateTime.Now);
                            break;
                        case SyncDateType.SYNCDATETIME: syncInfo.setLastSyncTime(DateTime.Now);
                            break;
                    }
                    //
                    // Save the Synchronisation Information
                    //
                    syncInfo.saveSyncDataInFile(syncInfofilename);

                    //
                    // write back to the archiv
                    //
                    return addFileToZipArchiv(configFile.FullName, syncInfofilename);
                }
                else
                {
                    //
                    // Error no SyncInfo file found
                    //
                    lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_SyncInfo_Found];
                }
            }
            else
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_ApplicationData];
            }

            return false;
        }



        #endregion
        #region ConditionChecks
        /// <summary>
        /// Returns the full path of the first QAP file in the extracted folder without its
        /// extension, e.g. ".../ext/CONFIG.QAP" becomes ".../ext/CONFIG", or an empty string when
        /// there is none. Needs extractArchivPath to name an existing folder, since
        /// Directory.GetFiles throws otherwise.
        /// </summary>
        private string getApplicationFilename()
        {
            string qapExtension = "*." + BELDAREXFileType.QAP;
            string[] validapplicationFiles = Directory.GetFiles(this.extractArchivPath, qapExtension);
            string returnedFilename = string.Empty;
            if (validapplicationFiles.Length > 0)
            {
                returnedFilename = validapplicationFiles[0].Substring(0, validapplicationFiles[0].LastIndexOf('.'));
            }
            return returnedFilename;


        }

        /// <summary>
        /// The container counts as locked when a file named after it plus ".lock" exists, e.g.
        /// "shop.qcc.lock" beside "shop.qcc".
        /// </summary>
        private bool isConfigurationUnlocked(string fullconfigurationPath)
        {
            string lockFileFullPathname = fullconfigurationPath + ".lock";

            if (File.Exists(lockFileFullPathname))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Configuration_Is_Locked];
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks for the zip library in the folder of the executing assembly and records
        /// Not_Found_Ionic_ZipLibrary when it is absent.
        /// </summary>
        private bool checkZipLibrary()
        {
            string appPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            appPath = System.IO.Path.GetDirectoryName(appPath);

            string filename = Path.Combine(appPath, zipLibraryName);
            if (!File.Exists(filename))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Not_Found_Ionic_ZipLibrary];
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the header first, then the group, department, PLU and tax lists in that order;
        /// the first failing check's error is the one left in lastErrorMessage.
        /// </summary>
        private bool checkImportedData()
        {
            if (!checkApplicationData())
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_ApplicationData];
                return false;
            }

            bool returnValue = checkGroupList();
            if (returnValue) returnValue = checkDepartmentList();
            if (returnValue) returnValue = checkPLUList();
            if (returnValue) returnValue = checkTaxList();


            return returnValue;
        }

        /// <summary>
        /// An enum value outside the listed cases returns false without setting an error.
        /// </summary>
        private bool checkListsForSync(SyraRen.SyncData syncData)
        {
            bool returnvalue = false;

            switch (syncData)
            {
                case SyraRen.SyncData.GROUP:
                    returnvalue = checkSyncGroupList();
                    break;
                case SyraRen.SyncData.DEPARTMENT:
                    returnvalue = checkSyncDepartmentList();
                    break;
                case SyraRen.SyncData.PLU:
                    returnvalue = checkSyncPLUList();
                    break;
                case SyraRen.SyncData.TAX:
                    returnvalue = checkSyncTaxList();
                    break;
                // All four lists are checked in order and the first empty one decides the error
                // message.
                case SyraRen.SyncData.ALL:
                    returnvalue = checkSyncGroupList() ;
                    if(returnvalue) returnvalue = checkSyncDepartmentList();
                    if (returnvalue) returnvalue = checkSyncPLUList();
                    if (returnvalue) returnvalue = checkSyncTaxList();
                    break;
            }

            return returnvalue;
        }

        /// <summary>
        /// Both a null and an empty list fail, with the group-specific error.
        /// </summary>
        private bool checkGroupList()
        {
            if (this.groupList == null || this.groupList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_GroupData];
                return false;
            }
            return true;
        }

        private bool checkSyncGroupList()
        {
            if (this.syncGroupList == null || this.syncGroupList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Group];
                return false;
            }
            return true;
        }

        private bool checkDepartmentList()
        {
            if (this.departmentList == null || this.departmentList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_DepartmentData];
                return false;
            }
            return true;
        }

        private bool checkSyncDepartmentList()
        {
            if (this.syncDepartmentList == null || this.syncDepartmentList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Department];
                return false;
            }
            return true;
        }

        private bool checkPLUList()
        {
            if (this.pluList == null || this.pluList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_PLUData];
                return false;
            }
            return true;
        }

        private bool checkSyncPLUList()
        {
            if (this.syncPLUList == null || this.syncPLUList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_QAP_No_Sync_PLU];
                return false;
            }
            return true;
        }

        private bool checkTaxList()
        {
            if (this.taxList == null || this.taxList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Get_TaxData];
                return false;
            }
            return true;
        }

        private bool checkSyncTaxList()
        {
            if (this.syncTaxList == null || this.syncTaxList.Count == 0)
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_QAP_No_Sync_Tax];
                return false;
            }
            return true;
        }

        #endregion
        #region Archiv
        /// <summary>
        /// Checks the library and the file, sets extractArchivPath to an "ext" folder beside the
        /// container, then extracts. Every entry's resolved path must lie inside that folder; if
        /// one does not, nothing is extracted and Failed_Open_ExtractArchive is set.
        /// </summary>
        private bool extractArchiv(FileInfo archivFile)
        {
            if (!checkZipLibrary())
                return false;


            if (!File.Exists(archivFile.FullName))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_ExtractArchive_Not_Exist];
                return false;
            }

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(archivFile.FullName))
            {
                // The path must be assigned before deleteExtractArchive, which reads this field;
                // an existing "ext" folder beside the container is deleted recursively, so earlier
                // extractions cannot mix into this one.
                this.extractArchivPath = Path.Combine(archivFile.DirectoryName, "ext") + Path.DirectorySeparatorChar;
                deleteExtractArchive();

                string extractBasePath = Path.GetFullPath(this.extractArchivPath);
                foreach (Ionic.Zip.ZipEntry entry in zip)
                {
                    // An entry named like "../x.Q02" resolves outside the extraction folder and
                    // stops the extraction; the prefix test ignores case.
                    string entryPath = Path.GetFullPath(Path.Combine(extractBasePath, entry.FileName));
                    if (!entryPath.StartsWith(extractBasePath, StringComparison.OrdinalIgnoreCase))
                    {
                        lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Open_ExtractArchive];
                        return false;
                    }
                }

                // Overwriting is set although the folder was just deleted, so a rerun never stops
                // on existing files.
                zip.ExtractAll(this.extractArchivPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently); //Zip-Archiv extraction with overwriting.
            }

            return true;
        }

        /// <summary>
        /// Packs the whole folder into a new archive and saves it under fullarchivPath, replacing
        /// the container file that was there.
        /// </summary>
        private bool zipArchiv(string directoryPath, string fullarchivPath)
        {
            if (!checkZipLibrary())
                return false;


            if (!Directory.Exists(directoryPath))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_Files_Found_To_Zip];
                return false;
            }

            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                zip.AddDirectory(directoryPath);
                zip.Save(fullarchivPath);
            }

            return true;
        }

        /// <summary>
        /// Opens the existing container and puts the file at its root, because the directory path
        /// inside the archive is "". AddFile throws when an entry of that name exists, and the
        /// catch then replaces it with UpdateFile; every AddFile exception takes that route. Save
        /// writes the container back under its own name.
        /// </summary>
        private bool addFileToZipArchiv(string fullArchivPath, string fullAddFilePath)
        {
            if (!checkZipLibrary())
                return false;


            if (!File.Exists(fullArchivPath) || !File.Exists(fullAddFilePath))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_No_Files_To_Add];
                return false;
            }
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(fullArchivPath))
            {
                try
                {
                    zip.AddFile(fullAddFilePath,"");
                }
                catch
                {
                    zip.UpdateFile(fullAddFilePath, "");
                }
                zip.Save();
            }

            return true;
        }

        /// <summary>
        /// Deletes the extraction folder with all its contents; does nothing when the path is empty
        /// or the folder is already gone, so repeated calls do no harm.
        /// </summary>
        private void deleteExtractArchive()
        {
            if (this.extractArchivPath != string.Empty && Directory.Exists(this.extractArchivPath))
            {
                DirectoryInfo extDir = new DirectoryInfo(this.extractArchivPath);
                extDir.Delete(true);
            }
        }

        #endregion

        #region Resets

        /// <summary>
        /// Clears existing lists in place so references from the getters stay valid; creates them
        /// only if missing.
        /// </summary>
        private void clearImportLists()
        {
            if (this.pluList != null)
                this.pluList.Clear();
            else
                this.pluList = new List<QPLUData>();

            if (this.groupList != null)
                this.groupList.Clear();
            else
                this.groupList = new List<QGroupData>();

            if (this.taxList != null)
                this.taxList.Clear();
            else
                this.taxList = new List<QTaxData>();

            if (this.departmentList != null)
                this.departmentList.Clear();
            else
                this.departmentList = new List<QDepartmentData>();
        }

        /// <summary>
        /// Uses -1 instead of the Int32.MinValue defaults because checkApplicationData looks for
        /// -1; every value read from the header is a non-negative byte or two-byte count, so a
        /// field still at -1 was never read.
        /// </summary>
        private void resetApplicationData()
        {
            if (applicationData == null)
                applicationData = new QApplicationData();

            applicationData.decimalSignCounter = -1;
            applicationData.numberOfDepartments = -1;
            applicationData.numberOfGroups = -1;
            applicationData.numberOfPlu = -1;
            applicationData.numberOfPriceLevel = -1;
            applicationData.numberOfTaxes = -1;
            applicationData.scancodeLength = -1;
        }

        private void resetSyncApplicationData()
        {
            if (syncApplicationData == null)
                syncApplicationData = new QApplicationData();
            
            syncApplicationData.decimalSignCounter = -1;
            syncApplicationData.numberOfDepartments = -1;
            syncApplicationData.numberOfGroups = -1;
            syncApplicationData.numberOfPlu = -1;
            syncApplicationData.numberOfPriceLevel = -1;
            syncApplicationData.numberOfTaxes = -1;
            syncApplicationData.scancodeLength = -1;
        }
        #endregion
        #region QAPChecks

        /// <summary>
        /// Only tests for the -1 marker; a count of zero passes here and is caught later when the
        /// matching list turns out empty.
        /// </summary>
        private bool checkApplicationData()
        {
            if (applicationData.decimalSignCounter == -1)
                return false;
            if (applicationData.numberOfDepartments == -1)
                return false;
            if (applicationData.numberOfGroups == -1)
                return false;
            if (applicationData.numberOfPlu == -1)
                return false;
            if (applicationData.numberOfPriceLevel == -1)
                return false;
            if (applicationData.numberOfTaxes == -1)
                return false;
            if (applicationData.scancodeLength == -1)
                return false;
            return true;
        }

        #endregion
        #region QFilesREAD

        #region Application Data

        /// <summary>
        /// Reads the header into applicationData, used by openFile.
        /// </summary>
        private void importQAPData(string filename)
        {
            importApplicationData(filename, false);
        }
        /// <summary>
        /// Reads the header into syncApplicationData; resetSyncApplicationData must run first
        /// because that field starts null.
        /// </summary>
        private void importSyncQAPData(string filename)
        {
            importApplicationData(filename, true);
        }

        #region Offsets
        /// <summary>
        /// Size in bytes of one PLU record; record n (from 0) starts at n×194, and its byte 0 is
        /// the status byte tested by isScancodeActive.
        /// </summary>
        private static int
            PLU_DATA_OFFSET = 194;

        #endregion

        /// <summary>
        /// Reads seven header values from fixed file positions into either applicationData or
        /// syncApplicationData. Opening with FileMode.Open throws when the file is missing.
        /// </summary>
        private void importApplicationData(string filename, bool isSynchData)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Open))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                {
                    // Each step adds the bytes just read and then a gap, giving absolute positions
                    // 2229 (decimal count), 2704 (groups), 2769 to 2770 (departments), 2837 to
                    // 2838 (PLUs), 2905 (scancode length), 2908 (price levels) and 2919 (taxes);
                    // moving one read shifts every later position.
                    int readOffset = 2229;
                    //Decimal signs counter
                    reader.BaseStream.Position = readOffset;
                    // After 1 byte at 2229, readOffset is 2230; the next gap of 474 leads to 2704.
                    byte[] rawData = new byte[1];
                    reader.Read(rawData, 0, 1);
                    readOffset += 1;

                    if (isSynchData)
                        this.syncApplicationData.decimalSignCounter = rawData[0];
                    else
                        this.applicationData.decimalSignCounter = rawData[0];

                    //number Of Groups
                    readOffset += 474;
                    // 2705 after the group byte plus 64 gives 2769 for the two-byte department
                    // count.
                    reader.BaseStream.Position = readOffset;
                    byte[] rawData2 = new byte[1];
                    reader.Read(rawData2, 0, 1);
                    readOffset += 1;

                    if (isSynchData)
                        this.syncApplicationData.numberOfGroups = rawData2[0];
                    else
                        this.applicationData.numberOfGroups = rawData2[0];

                    //number Of Departments
                    readOffset += 64;
                    reader.BaseStream.Position = readOffset;
                    byte[] rawData3 = new byte[2];
                    reader.Read(rawData3, 0, 2);
                    readOffset += 2;

                    // Two bytes, lowest first: bytes 0x2C, 0x01 give 0x012C = 300 departments.
                    if (isSynchData)
                        this.syncApplicationData.numberOfDepartments = getDecimalNumber(rawData3, 2);
                    else
                        this.applicationData.numberOfDepartments = getDecimalNumber(rawData3, 2);


                    //number Of PLU
                    readOffset += 66;
                    // 2771 after the department count plus 66 gives 2837.
                    reader.BaseStream.Position = readOffset;
                    byte[] rawData4 = new byte[2];
                    reader.Read(rawData4, 0, 2);
                    readOffset += 2;

                    if (isSynchData)
                        this.syncApplicationData.numberOfPlu = getDecimalNumber(rawData4, 2);
                    else
                        this.applicationData.numberOfPlu = getDecimalNumber(rawData4, 2);

                    //Max-Scancode Length
                    readOffset += 66;
                    // 2839 after the PLU count plus 66 gives 2905.
                    reader.BaseStream.Position = readOffset;
                    byte[] rawData5 = new byte[1];
                    reader.Read(rawData5, 0, 1);
                    readOffset += 1;

                    // Doubled because getBCDNumber yields two digits per byte, e.g. 6 becomes 12
                    // digits, so getScancode keeps the last 12 of the 16 digits; the stored byte
                    // is meaningful only up to 8, the scancode field's size.
                    if (isSynchData)
                        this.syncApplicationData.scancodeLength = rawData5[0] * 2;
                    else
                        this.applicationData.scancodeLength = rawData5[0] * 2;


                    //number Of PriceLevel
                    readOffset += 2;
                    // 2906 plus 2 gives 2908 for the price-level count.
                    reader.BaseStream.Position = readOffset;
                    byte[] rawData6 = new byte[1];
                    reader.Read(rawData6, 0, 1);
                    readOffset += 1;

                    if (isSynchData)
                        this.syncApplicationData.numberOfPriceLevel = rawData6[0];
                    else
                        this.applicationData.numberOfPriceLevel = rawData6[0];

                    //number Of Taxes
                    readOffset += 10;
                    // 2909 plus 10 gives 2919 for the tax count.
                    reader.BaseStream.Position = readOffset;
                    byte[] rawData7 = new byte[1];
                    reader.Read(rawData7, 0, 1);
                    readOffset += 1;

                    if (isSynchData)
                        this.syncApplicationData.numberOfTaxes = rawData7[0];
                    else
                        this.applicationData.numberOfTaxes = rawData7[0];
                }
            }
        }

        #endregion

        #region Group-Data

        #region Offsets

        /// <summary>
        /// Group records are 28 bytes each with the caption in bytes 0 to 24.
        /// </summary>
        private static int
            GROUP_DATA_OFFSET = 28,

            GROUP_CAPTION_OFFSET = 0,
            GROUP_OPTION1_OFFSET = 26,
            GROUP_OPTION2_OFFSET = 27,

            GROUP_CAPTION_LENGTH = 25,
            GROUP_OPTION1_LENGTH = 1,
            GROUP_OPTION2_LENGTH = 2;
        #endregion

        /// <summary>
        /// Reads group records one by one and adds those with a caption to groupList.
        /// </summary>
        private void importGroupData(string groupFile)
        {
            using (FileStream stream = new FileStream(groupFile, FileMode.Open))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                {
                    int idNumber = 0;
                    // One buffer is reused for every record, which is why it is cleared at the
                    // start of each pass.
                    byte[] rawGroupData = new byte[GROUP_DATA_OFFSET];

                    int readOffset = 0;
                    // Stops at the end of the file or after numberOfGroups records; if the header
                    // was never read the count is -1 and no record is read.
                    while (readOffset < reader.BaseStream.Length && idNumber < applicationData.numberOfGroups)
                    {
                        // Clearing keeps bytes of the previous record from showing through when
                        // the last read returns fewer bytes than a full record.
                        Array.Clear(rawGroupData, 0, GROUP_DATA_OFFSET);

                        SyraRen.QGroupData data = new SyraRen.QGroupData();
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawGroupData, 0, GROUP_DATA_OFFSET);

                        // The ID follows the record position and is assigned before the
                        // empty-caption test, so empty records leave gaps (e.g. an empty record 2
                        // yields IDs 1 and 3); synchronisation relies on this numbering.
                        data.idNumber = idNumber + 1;
                        data.caption = getGroupCaption(rawGroupData, GROUP_CAPTION_OFFSET);

                        if (data.caption != string.Empty) //Only if the group entry isn´t empty.
                            groupList.Add(data);

                        readOffset += GROUP_DATA_OFFSET;

                        idNumber += 1; //Next id number

                    }
                }
            }
        }

        #endregion
        #region Department-Data

        #region Offsets

        /// <summary>
        /// Department records are 43 bytes: caption at 0 to 24, group links in bytes 26 and 27, tax
        /// bitmask in byte 33.
        /// </summary>
        private static int
            DEPARTMENT_DATA_OFFSET = 43,

            DEPARTMENT_CAPTION_OFFSET = 0,
            DEPARTMENT_GROUPLINK_1_OFFSET = 26,
            DEPARTMENT_GROUPLINK_2_OFFSET = 27,
            DEPARTMENT_TAXLINK_OFFSET = 33,

            DEPARTMENT_CAPTION_LENGTH = 25,
            DEPARTMENT_GROUPLINK_LENGTH = 1,
            DEPARTMENT_TAXLINK_LENGTH = 1;

        #endregion

        /// <summary>
        /// Same loop shape as importGroupData, bounded by the header's department count;
        /// empty-caption records are skipped but still advance the ID.
        /// </summary>
        private void importDepartmentData(string departmentFile)
        {
            using (FileStream stream = new FileStream(departmentFile, FileMode.Open))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                {
                    int idNumber = 0;
                    byte[] rawDepartmentData = new byte[DEPARTMENT_DATA_OFFSET];
                    int readOffset = 0;
                    while (readOffset < reader.BaseStream.Length && idNumber < applicationData.numberOfDepartments)
                    {
                        Array.Clear(rawDepartmentData, 0, DEPARTMENT_DATA_OFFSET);

                        SyraRen.QDepartmentData data = new SyraRen.QDepartmentData();
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawDepartmentData, 0, DEPARTMENT_DATA_OFFSET);

                        data.idNumber = idNumber + 1;
                        data.caption = getDepartmentCaption(rawDepartmentData, DEPARTMENT_CAPTION_OFFSET);
                        // Links and tax bits are decoded only for named records, since only those
                        // are kept.
                        if (data.caption != string.Empty) //Only if the department entry isn´t empty.
                        {
                            data.groupLink = getDepartmentGroupLink(rawDepartmentData, DEPARTMENT_GROUPLINK_1_OFFSET);
                            data.groupLink_2 = getDepartmentGroupLink(rawDepartmentData, DEPARTMENT_GROUPLINK_2_OFFSET);

                            // Decodes the tax byte into a new list of IDs, e.g. 0x05 into {1,3}.
                            data.taxLinkList = getDepartmentTaxLinks(rawDepartmentData);

                            departmentList.Add(data);
                        }

                        readOffset += DEPARTMENT_DATA_OFFSET;

                        idNumber += 1; //Next id number

                    }
                }
            }
        }

        #endregion
        #region PLU-Data

        #region Offsets

        /// <summary>
        /// PLU fields: 8-byte BCD scancode at 1, two 25-byte captions, two-byte department links,
        /// one-byte group link and tax bitmask, twenty 4-byte prices at 81 + 4k ending at byte 160,
        /// cost price at 161, and stock values each made of a sign/decimal status byte followed by
        /// 8 BCD bytes.
        /// </summary>
        private static int
            PLU_SCANCODE_OFFSET = 1,

            PLU_CAPTION_OFFSET = 9,
            PLU_CAPTION2_OFFSET = 35,
            PLU_DEPARTMENT_OFFSET = 61,
            PLU_DEPARTMENT2_OFFSET = 63,
            PLU_GROUP_OFFSET = 65,
            PLU_TAX_OFFSET = 71,

            PLU_PRICE_OFFSET = 81,
            PLU_PRICE2_OFFSET = 85,
            PLU_PRICE3_OFFSET = 89,
            PLU_PRICE4_OFFSET = 93,
            PLU_PRICE5_OFFSET = 97,
            PLU_PRICE6_OFFSET = 101,
            PLU_PRICE7_OFFSET = 105,
            PLU_PRICE8_OFFSET = 109,
            PLU_PRICE9_OFFSET = 113,
            PLU_PRICE10_OFFSET = 117,
            PLU_PRICE11_OFFSET = 121,
            PLU_PRICE12_OFFSET = 125,
            PLU_PRICE13_OFFSET = 129,
            PLU_PRICE14_OFFSET = 133,
            PLU_PRICE15_OFFSET = 137,
            PLU_PRICE16_OFFSET = 141,
            PLU_PRICE17_OFFSET = 145,
            PLU_PRICE18_OFFSET = 149,
            PLU_PRICE19_OFFSET = 153,
            PLU_PRICE20_OFFSET = 157,

            PLU_COSTPRICE_OFFSET = 161,

            PLU_STOREQUANTITY_SIGN_OFFSET = 167,
            PLU_STOREQUANTITY_OFFSET = 168,

            PLU_STOREAMOUNT_SIGN_OFFSET = 176,
            PLU_STOREAMOUNT_OFFSET = 177,

            PLU_MINSTOREQUANTITY_SIGN_OFFSET = 185,
            PLU_MINSTOREQUANTITY_OFFSET = 186,


            PLU_CAPTION_LENGTH = 25,
            PLU_DEPARTMENT_LENGTH = 2,
            PLU_GROUP_LENGTH = 1,
            PLU_TAX_LENGTH = 1,

            PLU_PRICE_LENGTH = 4,

            PLU_SCANCODE_LENGTH = 8,

            PLU_STOREQUANTITY_LENGTH = 8,
            PLU_STOREAMOUNT_LENGTH = 8,
            PLU_MINSTOREQUANTITY_LENGTH = 8;


        #endregion

        /// <summary>
        /// Reads PLU records up to the header's PLU count, giving each a scancode key and decoding
        /// captions, links, prices, stock values and tax bits.
        /// </summary>
        private void importPLUData(string pluFile)
        {
            using (FileStream stream = new FileStream(pluFile, FileMode.Open))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                {
                    int idNumber = 0;
                    byte[] rawPLUData = new byte[PLU_DATA_OFFSET];
                    int readOffset = 0;
                    bool scancodeActive = false;

                    // Scancodes count as active whenever the header gives a length above zero.
                    if (applicationData.scancodeLength > 0)
                        scancodeActive = true;

                    // Bounded like the other imports, so a header with count -1 reads nothing.
                    while (readOffset < reader.BaseStream.Length && idNumber < applicationData.numberOfPlu)
                    {
                        Array.Clear(rawPLUData, 0, PLU_DATA_OFFSET);


                        SyraRen.QPLUData data = new SyraRen.QPLUData();
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawPLUData, 0, PLU_DATA_OFFSET);

                        // With scancodes active, a record without one (status byte not 0x10) is
                        // skipped entirely, but the offset and index still advance. Without
                        // scancodes the 1-based record index becomes the key, e.g. the third
                        // record gets "3".
                        if (scancodeActive && getScancode(rawPLUData, false).Length != 0)
                        {
                            data.scancode = getScancode(rawPLUData, false);
                        }
                        else if (scancodeActive)
                        {
                            readOffset += PLU_DATA_OFFSET;
                            idNumber += 1; //Next id number
                            continue;
                        }
                        else
                        {
                            data.scancode = (idNumber + 1).ToString();
                        }
                        data.caption = getPLUCaption(rawPLUData, PLU_CAPTION_OFFSET);
                        data.caption_2 = getPLUCaption(rawPLUData, PLU_CAPTION2_OFFSET);

                        data.departmentLink = getPLUDepartmentLink(rawPLUData, PLU_DEPARTMENT_OFFSET);
                        data.departmentLink_2 = getPLUDepartmentLink(rawPLUData, PLU_DEPARTMENT2_OFFSET);

                        data.groupLink = getPLUGroupLink(rawPLUData);

                        // All 20 levels are read whatever numberOfPriceLevel says.
                        data.price = new double[20];
                        for (int arrayIterator = 0; arrayIterator < 20; arrayIterator++)
                            data.price[arrayIterator] = getPLUPrice(rawPLUData, (PLU_PRICE_OFFSET + (arrayIterator * PLU_PRICE_LENGTH)), false);

                        // Stock values carry their own decimal count in their status byte instead
                        // of using the header's.
                        data.inventory = getInventory(rawPLUData);
                        data.min_inventory = getInventoryMinimum(rawPLUData);

                        // Uses the import header's decimal count, like the prices.
                        data.cost_price = getCostPrice(rawPLUData, false);

                        data.taxLinkList = getPLUTaxLinks(rawPLUData);

                        this.pluList.Add(data);

                        readOffset += PLU_DATA_OFFSET;

                        idNumber += 1; //Next id number

                    }
                }
            }
        }

        #endregion
        #region Tax-Data

        #region Offsets

        /// <summary>
        /// Tax records are 140 bytes: caption in bytes 0 to 24 and the rate as a 4-byte value at
        /// 26.
        /// </summary>
        private static int
            TAX_DATA_OFFSET = 140,

            TAX_CAPTION_OFFSET = 0,
            TAX_RATE_OFFSET = 26,

            TAX_CAPTION_LENGTH = 25,
            TAX_RATE_LENGTH = 4;

        #endregion

        /// <summary>
        /// Reads tax records up to the header's tax count and keeps those with a caption, with IDs
        /// following record position.
        /// </summary>
        private void importTaxData(string taxFile)
        {
            using (FileStream stream = new FileStream(taxFile, FileMode.Open))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                {
                    int idNumber = 0;
                    byte[] rawTaxData = new byte[TAX_DATA_OFFSET];
                    int readOffset = 0;
                    while (readOffset < reader.BaseStream.Length && idNumber < applicationData.numberOfTaxes)
                    {
                        Array.Clear(rawTaxData, 0, TAX_DATA_OFFSET);

                        SyraRen.QTaxData data = new SyraRen.QTaxData();
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawTaxData, 0, TAX_DATA_OFFSET);

                        data.idNumber = idNumber + 1;
                        data.caption = getTaxCaption(rawTaxData);

                        if (data.caption != string.Empty) //Only if the tax entry isn´t empty.
                        {
                            // Rate is decoded only for kept records; e.g. raw 700 becomes 7.0.
                            data.rate = getTaxRate(rawTaxData);

                            taxList.Add(data);
                        }

                        readOffset += TAX_DATA_OFFSET;

                        idNumber += 1; //Next id number

                    }
                }
            }
        }
        #endregion
        #endregion
        #region QFilesSYNC
        /// <summary>
        /// Runs the per-type synchroniser on each matching file. For a single type the first
        /// matching file decides the result; for ALL each record file is processed until one fails.
        /// Returns true also when no file matches.
        /// </summary>
        private bool synchroniseData(string[] listOfApplicationfiles, SyraRen.SyncData syncData)
        {
            bool returnValue = true;
            Console.WriteLine("Well Syncronise Start!");
            foreach (string eachfile in listOfApplicationfiles)
            {
                FileInfo fileInfo = new FileInfo(eachfile);
                string extention = string.Empty;
                // Extension text is kept as found, so a lower-case ".q02" fails the lookup below
                // and is skipped.
                if (fileInfo.Extension != string.Empty)
                    extention = fileInfo.Extension.Substring(1);
                try
                {
                    // Throws for extensions outside filetypeString; the catch below logs and skips
                    // them.
                    BELDAREXFileType fileType = filetypeString[extention];
                    switch (syncData)
                    {
                        // Single-type sync returns on the first matching file, so later files are
                        // not visited.
                        case SyraRen.SyncData.GROUP:
                            if (fileType == BELDAREXFileType.Q02)
                                return synchroniseGroupData(fileInfo.FullName);
                            break;
                        case SyraRen.SyncData.DEPARTMENT:
                            if (fileType == BELDAREXFileType.Q03)
                                return synchroniseDepartmentData(fileInfo.FullName);
                            break;
                        case SyraRen.SyncData.PLU:
                            if (fileType == BELDAREXFileType.Q04)
                                return synchronisePLUData(fileInfo.FullName);
                            break;
                        case SyraRen.SyncData.TAX:
                            if (fileType == BELDAREXFileType.Q05)
                                return synchroniseTaxData(fileInfo.FullName);
                            break;
                        case SyraRen.SyncData.ALL:

                            // A failure on the previous file ends the ALL run here, leaving the
                            // remaining files untouched.
                            if (!returnValue)
                                return returnValue;

                            //
                            // No parameter is set, synchronise all
                            //
                            switch (fileType)
                            {
                                case BELDAREXFileType.Q02: returnValue = synchroniseGroupData(fileInfo.FullName);
                                    break;
                                case BELDAREXFileType.Q03: returnValue = synchroniseDepartmentData(fileInfo.FullName);
                                    break;
                                case BELDAREXFileType.Q04: returnValue = synchronisePLUData(fileInfo.FullName);
                                    break;
                                case BELDAREXFileType.Q05: returnValue = synchroniseTaxData(fileInfo.FullName);
                                    break;
                            }
                            break;
 
                    }
                }
                catch (Exception exp)
                {
                    Console.WriteLine("Exception: " + exp.Message);
                    // A failure on a known file type marks the run as failed; for ALL the next
                    // pass then returns false, while a single-type run continues looking for its
                    // file.
                    if (filetypeString.ContainsKey(extention))
                    {
                        lastErrorMessage = errorMessageList[ERROR_MESSAGE_Failed_Access_Configuration];
                        returnValue = false;
                        continue;
                    }
                    Console.WriteLine("File with the Extention " + extention + " are not in use for synchronise");
                }
            }
            Console.WriteLine("Well Syncronise done!");
            return returnValue;
        }
        #region Group-Data
        /// <summary>
        /// Walks every 28-byte record of the group file, ignoring the header count, and gives
        /// record n the sync entry with idNumber n+1. Only the caption is rewritten, and only when
        /// the entry's caption is non-empty and differs from the file.
        /// </summary>
        private bool synchroniseGroupData(string fullGroupFilename)
        {
            //
            // Check if the file exist
            //
            if (!File.Exists(fullGroupFilename))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Sync_GroupFile_Not_Found];
                return false;
            }

            // FileMode.Open without an access argument opens the file for reading and writing.
            using (FileStream stream = new FileStream(fullGroupFilename, FileMode.Open))
            {
                // Reader and writer share one stream and its position, which is why the position
                // is set before every read and every write.
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(stream);


                int idNumber = 0;
                byte[] rawGroupData = new byte[GROUP_DATA_OFFSET];

                int readOffset = 0;
                while (readOffset < reader.BaseStream.Length)
                {
                    Array.Clear(rawGroupData, 0, GROUP_DATA_OFFSET);


                    // Linear search for each record, so the work grows with records times entries.
                    SyraRen.QGroupData data = getSyncGroupDataSetByIDNumber(idNumber + 1);

                    // -1 is the lookup's "not found" marker; records without an entry are neither
                    // read nor written.
                    if (data.idNumber != -1)
                    {
                        //
                        // Data to import exist
                        //
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawGroupData, 0, GROUP_DATA_OFFSET);

                        string captionRead = getGroupCaption(rawGroupData, GROUP_CAPTION_OFFSET);
                        // The file caption is trimmed by getString before comparing; the new
                        // caption is cut to 25 bytes when written.
                        if (captionRead != data.caption && data.caption != string.Empty)
                        {
                            // Caption different
                            // Save
                            setGroupCaption(ref rawGroupData, data.caption);
                            
                            // Only the 28 bytes of this record are written back, at the offset
                            // they were read from.
                            writer.BaseStream.Position = readOffset;
                            writer.Write(rawGroupData, 0, GROUP_DATA_OFFSET);
                        }
                    }
                    readOffset += GROUP_DATA_OFFSET;

                    idNumber += 1; //Next id number
                }
                reader.Close();
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Search in the list for a specific QGroupDataset and returns it.
        /// </summary>
        /// <param name="idNumber"></param>
        /// <returns></returns>
        private SyraRen.QGroupData getSyncGroupDataSetByIDNumber(int idNumber)
        {
            // Duplicate IDs resolve to the first match; never returns null, but a fresh object
            // with idNumber -1 when nothing matches.
            if (syncGroupList != null && syncGroupList.Count > 0)
            {
                foreach (QGroupData data in syncGroupList)
                {
                    if (data.idNumber == idNumber)
                        return data;
                }
            }
            SyraRen.QGroupData tmpData = new SyraRen.QGroupData();
            tmpData.idNumber = -1;//False Dataset
            return tmpData;
        }
        #endregion
        #region Department-Data
        /// <summary>
        /// Same walk as the group sync over 43-byte records, matched by 1-based position. Caption,
        /// both group links and the tax bitmask are compared separately and the record is written
        /// back once if any of them changed.
        /// </summary>
        private bool synchroniseDepartmentData(string fullDepartmentFilename)
        {
            //
            // Check if the file exist
            //
            if (!File.Exists(fullDepartmentFilename))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Sync_DepartmentFile_Not_Found];
                return false;
            }

            using (FileStream stream = new FileStream(fullDepartmentFilename, FileMode.Open))
            {
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(stream);

                int idNumber = 0;
                byte[] rawDepartmentData = new byte[DEPARTMENT_DATA_OFFSET];

                int readOffset = 0;
                while (readOffset < reader.BaseStream.Length)
                {
                    Array.Clear(rawDepartmentData, 0, DEPARTMENT_DATA_OFFSET);
                   
                    SyraRen.QDepartmentData data = getSyncDepartmentDataSetByIDNumber(idNumber + 1);

                    // Records without a sync entry are skipped unread.
                    if (data.idNumber != -1)
                    {
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawDepartmentData, 0, DEPARTMENT_DATA_OFFSET);
                        // Set only when a setter succeeded, so an unchanged record is not
                        // rewritten.
                        bool isDataChanged = false;
                        //
                        //Get Readed Data from the File
                        //
                        string captionRead = getDepartmentCaption(rawDepartmentData, DEPARTMENT_CAPTION_OFFSET);
                        int groupLinkRead = getDepartmentGroupLink(rawDepartmentData, DEPARTMENT_GROUPLINK_1_OFFSET);
                        int groupLinkRead_2 = getDepartmentGroupLink(rawDepartmentData, DEPARTMENT_GROUPLINK_2_OFFSET);

                        List<int> taxLinkListRead = getDepartmentTaxLinks(rawDepartmentData);

                        //
                        // Check each valid entry to determine wether is different compare to the QAPC
                        //
                        if (captionRead != data.caption && data.caption != string.Empty)
                        {
                            if (setDepartmentCaption(ref rawDepartmentData, data.caption))
                                isDataChanged = true;
                        }    
                        // Links of zero or below, including the Int32.MinValue default, mean "no
                        // change".
                        if (groupLinkRead != data.groupLink && data.groupLink > 0)
                        {
                            if (setDepartmentGroupLink(ref rawDepartmentData, data.groupLink, DEPARTMENT_GROUPLINK_1_OFFSET))
                                isDataChanged = true;
                        }
                        if (groupLinkRead_2 != data.groupLink_2 && data.groupLink_2 > 0)
                        {
                            if (setDepartmentGroupLink(ref rawDepartmentData, data.groupLink_2, DEPARTMENT_GROUPLINK_2_OFFSET))
                                isDataChanged = true;
                        }

                        // compareIntLists ignores order, so {3,1} equals {1,3};
                        // setDepartmentTaxLinks replaces the whole byte and drops IDs outside 1 to
                        // 8.
                        if (data.taxLinkList != null && !compareIntLists(taxLinkListRead, data.taxLinkList) && data.taxLinkList.Count != 0)
                        {                       
                            if (setDepartmentTaxLinks(ref rawDepartmentData, data.taxLinkList))
                                isDataChanged = true;
                        }
                        //
                        // If one entry change save the Data.
                        //
                        if (isDataChanged)
                        {
                            // One write per record, after every field has been patched in the
                            // buffer.
                            writer.BaseStream.Position = readOffset;
                            writer.Write(rawDepartmentData, 0, DEPARTMENT_DATA_OFFSET);
                        }
                    }

                    readOffset += DEPARTMENT_DATA_OFFSET;

                    idNumber += 1; //Next id number
                }
                reader.Close();
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Search in the list for a specific QDepartmentDataset and returns it.
        /// </summary>
        /// <param name="idNumber"></param>
        /// <returns></returns>
        private SyraRen.QDepartmentData getSyncDepartmentDataSetByIDNumber(int idNumber)
        {
            // First entry with the given ID wins; a fresh object with idNumber -1 means no entry.
            if (syncDepartmentList != null && syncDepartmentList.Count > 0)
            {
                foreach (QDepartmentData data in syncDepartmentList)
                {
                    if (data.idNumber == idNumber)
                        return data;
                }
            }
            SyraRen.QDepartmentData tmpData = new SyraRen.QDepartmentData();
            tmpData.idNumber = -1; //False Dataset
            return tmpData;
        }

        #endregion
        #region PLU-Data
        /// <summary>
        /// Walks every 194-byte PLU record and keys it by its scancode, read with the sync header's
        /// length, or by its 1-based index as text. Unlike importPLUData, a record without a
        /// scancode is keyed by index even when scancodes are active. Fields that are set in the
        /// matching entry and differ from the file are patched and the record is written back once.
        /// </summary>
        private bool synchronisePLUData(string fullPLUFilename)
        {
            //
            // Check if the file exist
            //
            if (!File.Exists(fullPLUFilename))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Sync_PLUFile_Not_Found];
                return false;
            }

            using (FileStream stream = new FileStream(fullPLUFilename, FileMode.Open))
            {
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(stream);

                int idNumber = 0;
                byte[] rawPLUData = new byte[PLU_DATA_OFFSET];

                int readOffset = 0;

                bool scancodeActive = false;
                // Needs syncApplicationData, which synchroniseConfiguration loads before calling
                // this.
                if (syncApplicationData.scancodeLength > 0)
                    scancodeActive = true;

                // Runs to the end of the file regardless of the header's PLU count.
                while (readOffset < reader.BaseStream.Length)
                {
                    Array.Clear(rawPLUData, 0, PLU_DATA_OFFSET);


                    reader.BaseStream.Position = readOffset;
                    reader.Read(rawPLUData, 0, PLU_DATA_OFFSET);
                    string idScanCode = string.Empty;
                    // getScancode with true uses the sync header's scancode length.
                    if (scancodeActive && getScancode(rawPLUData, true).Length != 0)
                    {
                        idScanCode = getScancode(rawPLUData, true);
                    }
                    else
                    {
                        idScanCode = (idNumber + 1).ToString();
                    }
                    if (idScanCode != string.Empty)
                    {
                        // Matched by exact string, so leading zeros count: "000012345678" and
                        // "12345678" are different keys.
                        SyraRen.QPLUData data = getSyncPLUDataSetByScanID(idScanCode);
                        // An empty scancode is the lookup's "not found" marker; the record stays
                        // untouched.
                        if (data.scancode != string.Empty)
                        {
                            bool isDataChanged = false;
                            //
                            //Get Readed Data from the File
                            //
                            string readedCaption = this.getPLUCaption(rawPLUData, PLU_CAPTION_OFFSET);
                            string readedCaption_2 = this.getPLUCaption(rawPLUData, PLU_CAPTION2_OFFSET);

                            int readedDepartmentLink = this.getPLUDepartmentLink(rawPLUData, PLU_DEPARTMENT_OFFSET);
                            int readedDepartmentLink_2 = this.getPLUDepartmentLink(rawPLUData, PLU_DEPARTMENT2_OFFSET);

                            int readedGroupLink = this.getPLUGroupLink(rawPLUData);

                            // Prices are decoded with the sync header's decimals so they compare
                            // to the caller's values in the same units.
                            double[] readedPriceArray = new double[20];
                            for (int arrayIterator = 0; arrayIterator < 20; arrayIterator++)
                                readedPriceArray[arrayIterator] = getPLUPrice(rawPLUData, (PLU_PRICE_OFFSET + (arrayIterator * PLU_PRICE_LENGTH)), true);

                            double readedInventory = getInventory(rawPLUData);
                            double readedInventory_Minimum = getInventoryMinimum(rawPLUData);

                            double readedCostPrice = getCostPrice(rawPLUData, true);

                            List<int> readedTaxLinkList = this.getPLUTaxLinks(rawPLUData);

                            //
                            //Compare the readed data with syncronise data.
                            //
                            if (readedCaption != data.caption && data.caption != string.Empty)
                            {
                                if (setPLUCaption(ref rawPLUData, data.caption, PLU_CAPTION_OFFSET))
                                    isDataChanged = true;
                            }

                            if (readedCaption_2 != data.caption_2 && data.caption_2 != string.Empty)
                            {
                                if (setPLUCaption(ref rawPLUData, data.caption_2, PLU_CAPTION2_OFFSET))
                                    isDataChanged = true;
                            }

                            if (readedDepartmentLink != data.departmentLink && data.departmentLink > 0)
                            {
                                if (setPLUDepartmentLink(ref rawPLUData, data.departmentLink, PLU_DEPARTMENT_OFFSET))
                                    isDataChanged = true;
                            }
                            if (readedDepartmentLink_2 != data.departmentLink_2 && data.departmentLink_2 > 0)
                            {
                                if (setPLUDepartmentLink(ref rawPLUData, data.departmentLink_2, PLU_DEPARTMENT2_OFFSET))
                                    isDataChanged = true;
                            }
                            if (readedGroupLink != data.groupLink && data.groupLink > 0)
                            {
                                if (setPLUGroupLink(ref rawPLUData, data.groupLink))
                                    isDataChanged = true;
                            }
                            // compareDoubleArrays uses exact equality, and NaN never equals
                            // anything, so any difference or any NaN in the sync array enters the
                            // loop, which then writes every non-NaN level, changed or not.
                            if (data.price != null && !compareDoubleArrays(readedPriceArray, data.price))
                            {
                                for (int arrayIterator = 0; arrayIterator < data.price.Length; arrayIterator++)
                                {
                                    // Double.CompareTo treats NaN as equal to NaN, so
                                    // CompareTo(Double.NaN) != 0 means "is not NaN".
                                    if (data.price[arrayIterator].CompareTo(Double.NaN) != 0 && setPLUPrice(ref rawPLUData, data.price[arrayIterator], (PLU_PRICE_OFFSET + (arrayIterator * PLU_PRICE_LENGTH))))
                                    {
                                        isDataChanged = true;
                                    }
                                }
                            }
                            // setInventory rewrites the status byte and all 8 BCD bytes of the
                            // stock value.
                            if (readedInventory != data.inventory && data.inventory.CompareTo(Double.NaN) != 0 && setInventory(ref rawPLUData, data.inventory))
                            {
                                isDataChanged = true;
                            }
                            if (readedInventory_Minimum != data.min_inventory && data.min_inventory.CompareTo(Double.NaN) != 0 && setInventoryMinimum(ref rawPLUData, data.min_inventory))
                            {
                                isDataChanged = true;
                            }
                            // Cost price is encoded like the sale prices, with the sync header's
                            // decimal count.
                            if (readedCostPrice != data.cost_price && data.cost_price.CompareTo(Double.NaN) != 0 && setCostPrice(ref rawPLUData, data.cost_price))
                            {
                                isDataChanged = true;
                            }
                            // The tax byte is replaced only for a non-empty list that differs as a
                            // set from the file's.
                            if (data.taxLinkList != null && !compareIntLists(readedTaxLinkList, data.taxLinkList) && data.taxLinkList.Count > 0)
                            {
                                if (setPLUTaxLinks(ref rawPLUData, data.taxLinkList))
                                    isDataChanged = true;
                            }
                            //
                            // If one entry change save the Data.
                            //
                            if (isDataChanged)
                            {
                                // Whole 194-byte record written back at its own offset.
                                writer.BaseStream.Position = readOffset;
                                writer.Write(rawPLUData, 0, PLU_DATA_OFFSET);
                            }
                        }
                    }

                    readOffset += PLU_DATA_OFFSET;

                    idNumber += 1; //Next id number
                }

                reader.Close();
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Search in the list for a specific QPluDataset and returns it.
        /// </summary>
        /// <param name="scancodeID"></param>
        /// <returns></returns>
        private SyraRen.QPLUData getSyncPLUDataSetByScanID(string scancodeID)
        {
            // Linear search by exact scancode string; the first match wins.
            if (syncPLUList != null && syncPLUList.Count > 0)
            {
                foreach (QPLUData data in syncPLUList)
                {
                    if (data.scancode == scancodeID)
                        return data;
                }
            }
            // Empty scancode marks "not found"; callers test for it instead of null.
            SyraRen.QPLUData tmpData = new SyraRen.QPLUData();
            tmpData.scancode = string.Empty; //False Dataset
            return tmpData;
        }
        #endregion
        #region Tax-Data
        /// <summary>
        /// Walks 140-byte tax records, matched to entries by 1-based position, and rewrites caption
        /// and rate when set and different.
        /// </summary>
        private bool synchroniseTaxData(string fullTaxFilename)
        {
            //
            // Check if the file exist
            //
            if (!File.Exists(fullTaxFilename))
            {
                lastErrorMessage = errorMessageList[ERROR_MESSAGE_Sync_TaxFile_Not_Found];
                return false;
            }

            using (FileStream stream = new FileStream(fullTaxFilename, FileMode.Open))
            {
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(stream);

                int idNumber = 0;
                byte[] rawTaxData = new byte[TAX_DATA_OFFSET];

                int readOffset = 0;
                // Like the other syncs, bounded by the file length, not the header's tax count.
                while (readOffset < reader.BaseStream.Length)
                {
                    Array.Clear(rawTaxData, 0, TAX_DATA_OFFSET);


                    SyraRen.QTaxData data = getSyncTaxDataSetByIDNumber(idNumber + 1);

                    if (data.idNumber != -1)
                    {
                        reader.BaseStream.Position = readOffset;
                        reader.Read(rawTaxData, 0, TAX_DATA_OFFSET);

                        bool isDataChanged = false;
                        //
                        //Get Readed Data from the File
                        //
                        string readedCaption = getTaxCaption(rawTaxData);
                        double readedRate = getTaxRate(rawTaxData);

                        //
                        // Check each valid entry to determine wether is different compare to the QAPC
                        //
                        if (readedCaption != data.caption && data.caption != string.Empty)
                        {
                            if (setTaxCaption(ref rawTaxData, data.caption))
                                isDataChanged = true;
                        }
                        // NaN means "no change" here; setTaxRate stores the rate in hundredths.
                        if (readedRate != data.rate && data.rate.CompareTo(Double.NaN) != 0)
                        {
                            if (setTaxRate(ref rawTaxData, data.rate))
                                isDataChanged = true;
                        }
                        //
                        // If one entry change save the Data.
                        //
                        if (isDataChanged)
                        {
                            writer.BaseStream.Position = readOffset;
                            writer.Write(rawTaxData, 0, TAX_DATA_OFFSET);
                        }
                    }

                    readOffset += TAX_DATA_OFFSET;

                    idNumber += 1; //Next id number
                }

                reader.Close();
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Search in the list for a specific QTaxDataset and returns it.
        /// </summary>
        /// <param name="taxID"></param>
        /// <returns></returns>
        private SyraRen.QTaxData getSyncTaxDataSetByIDNumber(int taxID)
        {
            // First entry with the given ID wins; a fresh object with idNumber -1 means no entry.
            if (syncTaxList != null && syncTaxList.Count > 0)
            {
                foreach (QTaxData data in syncTaxList)
                {
                    if (data.idNumber == taxID)
                        return data;
                }
            }
            SyraRen.QTaxData tmpData = new SyraRen.QTaxData();
            tmpData.idNumber = -1;//False Dataset
            return tmpData;
        }
        #endregion 
        #endregion
        #endregion
        #region DataConvertHelpers

        #region QGroupData
        /// <summary>
        /// Reads the 25-byte caption field up to its first zero byte and trims it.
        /// </summary>
        private string getGroupCaption(byte[] group, int groupCaptionOffset)
        {
            return getString(group, groupCaptionOffset, GROUP_CAPTION_LENGTH);
        }
        /// <summary>
        /// Writes the caption into the buffer only, cut or zero-padded to 25 bytes; the caller
        /// writes the buffer to the file.
        /// </summary>
        private bool setGroupCaption(ref byte[] rawGroupDataset, string newGroupCaption)
        {
            return setStringInRAWData(ref rawGroupDataset, newGroupCaption, GROUP_CAPTION_OFFSET, GROUP_CAPTION_LENGTH);
        }

        #endregion
        #region QDepartmentData
        private string getDepartmentCaption(byte[] department, int departmentCaptionOffset)
        {
            return getString(department, departmentCaptionOffset, DEPARTMENT_CAPTION_LENGTH);
        }

        private bool setDepartmentCaption(ref byte[] rawDepartmentDataset, string newDepartmentCaption)
        {
            return setStringInRAWData(ref rawDepartmentDataset, newDepartmentCaption, DEPARTMENT_CAPTION_OFFSET, DEPARTMENT_CAPTION_LENGTH);
        }

        /// <summary>
        /// One byte, so links range from 0 to 255.
        /// </summary>
        private int getDepartmentGroupLink(byte[] department, int groupLinkOffset)
        {
            return (int)getDecimalNumber(department, groupLinkOffset, DEPARTMENT_GROUPLINK_LENGTH);
        }
        private bool setDepartmentGroupLink(ref byte[] rawDepartmentDataset, int newGroupLink, int groupLinkOffset)
        {
            return setDecimalNumber(ref rawDepartmentDataset, newGroupLink, groupLinkOffset, DEPARTMENT_GROUPLINK_LENGTH);
        }

        /// <summary>
        /// Bit k of the tax byte gives ID k+1, e.g. 0x05 gives {1,3}.
        /// </summary>
        private List<int> getDepartmentTaxLinks(byte[] department)
        {
            List<int> returnList = new List<int>();

            byte taxByte = getByteValue(department, DEPARTMENT_TAXLINK_OFFSET);
            for (int position = 0; position < 8; position++)
            {
                if (isBitSet(taxByte, position))
                {
                    returnList.Add(position + 1);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Builds the byte from zero, so the result replaces all previous tax bits; IDs outside 1
        /// to 8 are ignored, e.g. {2,8} gives 0x82.
        /// </summary>
        private bool setDepartmentTaxLinks(ref byte[] rawDepartmentDataset, List<int> newTaxLinks)
        {
            byte newTaxByte = 0;
            foreach (int eachTaxLink in newTaxLinks)
            {
                if (eachTaxLink > 0 && eachTaxLink <= 8)
                {
                    if (!setBit(ref newTaxByte, eachTaxLink - 1))
                        return false;
                }
            }
            return setByteValue(ref rawDepartmentDataset, newTaxByte, DEPARTMENT_TAXLINK_OFFSET);
        }
            
        #endregion
        #region QPLUData
        /// <summary>
        /// Returns the scancode as decimal digits, or an empty string when the status byte is not
        /// 0x10 or the chosen header has no scancode length.
        /// </summary>
        private string getScancode(byte[] plu, bool isSyncData)
        {
            QApplicationData tmpApplicationData;
            if (isSyncData)
                tmpApplicationData = this.syncApplicationData;
            else
                tmpApplicationData = this.applicationData;

            // plu[0] is the record's status byte, outside the scancode bytes 1 to 8.
            if (isScancodeActive(plu[0]))
            {
                string scanCode = getBCDNumber(plu, PLU_SCANCODE_OFFSET, PLU_SCANCODE_LENGTH);
                if (tmpApplicationData.scancodeLength > 0)
                {
                    // The 8 bytes give 16 digits; keeping the last scancodeLength of them turns
                    // "0000123456789012" with length 12 into "123456789012".
                    return scanCode.Substring(scanCode.Length - tmpApplicationData.scancodeLength);
                }
                else
                    return string.Empty;

            }
            return string.Empty;
        }
        private string getPLUCaption(byte[] plu, int captionOffset)
        {
            return getString(plu, captionOffset, PLU_CAPTION_LENGTH);
        }

        /// <summary>
        /// Same 25-byte encoding as group captions, at either caption offset.
        /// </summary>
        private bool setPLUCaption(ref byte[] rawPLUDataset, string newCaption, int captionOffset)
        {
            return setStringInRAWData(ref rawPLUDataset, newCaption, captionOffset, PLU_CAPTION_LENGTH);
        }

        /// <summary>
        /// Two bytes, lowest first, so links range from 0 to 65535.
        /// </summary>
        private int getPLUDepartmentLink(byte[] plu, int departmentOffset)
        {
            return (int)getDecimalNumber(plu, departmentOffset, PLU_DEPARTMENT_LENGTH);
        }
        private bool setPLUDepartmentLink(ref byte[] rawPLUData, int newDepartmentLink, int departmentLinkOffset)
        {
            return setDecimalNumber(ref rawPLUData, newDepartmentLink, departmentLinkOffset, PLU_DEPARTMENT_LENGTH);
        }

        private int getPLUGroupLink(byte[] plu)
        {
            return (int)getDecimalNumber(plu, PLU_GROUP_OFFSET, PLU_GROUP_LENGTH);
        }

        private bool setPLUGroupLink(ref byte[] rawPLUData, int newGroupLink)
        {
            return setDecimalNumber(ref rawPLUData, newGroupLink, PLU_GROUP_OFFSET, PLU_GROUP_LENGTH);
        }

        /// <summary>
        /// Reads a 4-byte value, lowest byte first, and divides by 10 to the header's decimal
        /// count; bytes D2 04 00 00 give 1234, which with 2 decimals is 12.34.
        /// </summary>
        private double getPLUPrice(byte[] plu, int priceoffset, bool isSyncData)
        {
            QApplicationData tmpApplicationData;
            if (isSyncData)
                tmpApplicationData = this.syncApplicationData;
            else
                tmpApplicationData = this.applicationData;

            // Power of ten built by repeated multiplication, e.g. a count of 2 gives 100.
            int calcDecSign = 1;
            for (int signIterator = 0; signIterator < tmpApplicationData.decimalSignCounter; signIterator++)
            {
                calcDecSign = calcDecSign * 10;
            }

            return (double)getDecimalNumber(plu, priceoffset, PLU_PRICE_LENGTH) / calcDecSign;
        }

        /// <summary>
        /// Always scales with syncApplicationData's decimal count, so it is meant for the sync path
        /// only: 12.34 with 2 decimals becomes 1234, stored as D2 04 00 00.
        /// </summary>
        private bool setPLUPrice(ref byte[] rawPLUData, double newPrice, int priceOffset)
        {
            int calcDecSign = 1;
            for (int signIterator = 0; signIterator < syncApplicationData.decimalSignCounter; signIterator++)
            {
                calcDecSign = calcDecSign * 10;
            }

            // Rounding absorbs binary fractions such as 9.99 × 100 = 999.0000000001.
            long calcValue = (long)Math.Round(newPrice * calcDecSign);

            return setDecimalNumber(ref rawPLUData, calcValue, priceOffset, PLU_PRICE_LENGTH);


        }

        /// <summary>
        /// Same bit-to-ID decoding as for departments, from byte 71 of the record.
        /// </summary>
        private List<int> getPLUTaxLinks(byte[] plu)
        {
            List<int> returnList = new List<int>();

            byte taxByte = getByteValue(plu, PLU_TAX_OFFSET);
            for (int position = 0; position < 8; position++)
            {
                if (isBitSet(taxByte, position))
                {
                    returnList.Add(position + 1);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Replaces the whole tax byte of the record; IDs outside 1 to 8 are ignored.
        /// </summary>
        private bool setPLUTaxLinks(ref byte[] rawPLUData, List<int> newTaxLinks)
        {
            byte newTaxByte = 0;
            foreach (int eachTaxLink in newTaxLinks)
            {
                if (eachTaxLink > 0 && eachTaxLink <= 8)
                {
                    if (!setBit(ref newTaxByte, eachTaxLink - 1))
                        return false;
                }
            }
            return setByteValue(ref rawPLUData, newTaxByte, PLU_TAX_OFFSET);
        }

        /// <summary>
        /// Sign comes from bit 0x80 and the decimal count from the low nibble of the status byte.
        /// With status 0x82 and digits "0000000000012345", 12345 / 100 gives 123.45, negated to
        /// -123.45.
        /// </summary>
        private double getInventory(byte[] plu)
        {
            bool isNegativeValue = isNegativ(plu[PLU_STOREQUANTITY_SIGN_OFFSET]);
            int decimalCount = getDecimalCounts(plu[PLU_STOREQUANTITY_SIGN_OFFSET]);

            string storageQuantityInStringParameters = getBCDNumber(plu,PLU_STOREQUANTITY_OFFSET,PLU_STOREQUANTITY_LENGTH);
            // The BCD digit string is parsed as a whole number; leading zeros drop out.
            long storageQuantity = System.Convert.ToInt64(storageQuantityInStringParameters);

            int calcDecSign = 1;
            for (int signIterator = 0; signIterator < decimalCount; signIterator++)
            {
                calcDecSign = calcDecSign * 10;
            }

            double tmpValue = (double)storageQuantity / (double)calcDecSign;
            if (isNegativeValue)
                tmpValue = tmpValue * -1;

            return tmpValue;
        }

        /// <summary>
        /// Encodes sign, decimal count and digits through setBCDValue into bytes 167 to 175.
        /// </summary>
        private bool setInventory(ref byte[] rawPLUData, double newInventoryValue)
        {
            return setBCDValue(ref rawPLUData, newInventoryValue, PLU_STOREQUANTITY_SIGN_OFFSET,PLU_STOREQUANTITY_OFFSET,PLU_STOREQUANTITY_LENGTH);
        }

        /// <summary>
        /// Same decoding as getInventory for the status byte at 185 and the digits at 186 to 193.
        /// </summary>
        private double getInventoryMinimum(byte[] plu)
        {
            bool isNegativeValue = isNegativ(plu[PLU_MINSTOREQUANTITY_SIGN_OFFSET]);
            int decimalCount = getDecimalCounts(plu[PLU_MINSTOREQUANTITY_SIGN_OFFSET]);

            string storageMinimumQuantityInStringParameters = getBCDNumber(plu,PLU_MINSTOREQUANTITY_OFFSET,PLU_MINSTOREQUANTITY_LENGTH);
            long storageMinQuantity = (System.Convert.ToInt64(storageMinimumQuantityInStringParameters));

            int calcDecSign = 1;
            for (int signIterator = 0; signIterator < decimalCount; signIterator++)
            {
                calcDecSign = calcDecSign * 10;
            }

            double tmpValue = (double)storageMinQuantity / (double)calcDecSign;
            if (isNegativeValue)
                tmpValue = tmpValue * -1;

            return tmpValue;
        }

        private bool setInventoryMinimum(ref byte[] rawPLUData, double newInventoryMinimum)
        {
            return setBCDValue(ref rawPLUData, newInventoryMinimum, PLU_MINSTOREQUANTITY_SIGN_OFFSET, PLU_MINSTOREQUANTITY_OFFSET, PLU_MINSTOREQUANTITY_LENGTH);
        }

        /// <summary>
        /// Same 4-byte scaled encoding as the sale prices, at offset 161.
        /// </summary>
        private double getCostPrice(byte[] plu, bool isSyncData)
        {
            return getPLUPrice(plu, PLU_COSTPRICE_OFFSET, isSyncData);
        }

        /// <summary>
        /// Goes through setPLUPrice and so uses the sync header's decimal count.
        /// </summary>
        private bool setCostPrice(ref byte[] rawPLUData, double newPrice)
        {
            return setPLUPrice(ref rawPLUData, newPrice, PLU_COSTPRICE_OFFSET);
        }
        #endregion
        #region QTaxData
        private string getTaxCaption(byte[] tax)
        {
            return getString(tax, TAX_CAPTION_OFFSET, TAX_CAPTION_LENGTH);
        }

        private bool setTaxCaption(ref byte[] rawTaxData, string newCaption)
        {
            return setStringInRAWData(ref rawTaxData, newCaption, TAX_CAPTION_OFFSET, TAX_CAPTION_LENGTH);
        }

        /// <summary>
        /// Stored in hundredths: 700 gives 7.0.
        /// </summary>
        private double getTaxRate(byte[] tax)
        {
            return getDecimalNumber(tax, TAX_RATE_OFFSET, TAX_RATE_LENGTH) / 100.0;
        }
        /// <summary>
        /// 7.5 becomes 750 after rounding and is written as a 4-byte value, lowest byte first.
        /// </summary>
        private bool setTaxRate(ref byte[] rawTaxData, double newRate)
        {
            int convertIntValue = (int)Math.Round(newRate * 100.0);
            return setDecimalNumber(ref rawTaxData, convertIntValue, TAX_RATE_OFFSET, TAX_RATE_LENGTH);
        }
        #endregion
        #region Generic
        /// <summary>
        /// Lists count as equal when they have the same length and every value of listA occurs in
        /// listB, regardless of order.
        /// </summary>
        private bool compareIntLists(List<int> listA, List<int> listB)
        {
            if (listA.Count != listB.Count)
                return false;

            foreach (int eachValue in listA)
            {
                if (!listB.Contains(eachValue))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Element-wise exact comparison; lengths must match too.
        /// </summary>
        private bool compareDoubleArrays(double[] arrayA, double[] arrayB)
        {
            if (arrayA.Length != arrayB.Length)
            {
                return false;
            }
            for (int count = 0; count < arrayA.Length; count++)
            {
                if (arrayA[count] != arrayB[count])

                    return false;
            }
            return true;
        }
        /// <summary>
        /// Combines bytes from the last one down, so byte 0 is the lowest: 0x2C, 0x01 gives 300.
        /// </summary>
        private int getDecimalNumber(byte[] val, int length)
        {
            int result = 0;
            for (int count = length - 1; count >= 0; count--)
            {
                result = result << 8;
                result += val[count];
            }
            return result;
        }

        /// <summary>
        /// Same order starting at offset, e.g. bytes 0x0A, 0x01 at 61 give 266.
        /// </summary>
        private long getDecimalNumber(byte[] val, int offset, int length)
        {
            long result = 0;
            for (int count = (offset + length) - 1; count >= offset; count--)
            {
                result = result << 8;
                result += val[count];
            }
            return result;
        }
        /// <summary>
        /// Copies the converted bytes into the buffer, lowest byte at offset; an exception, such as
        /// an index past the buffer, is logged and reported as false.
        /// </summary>
        private bool setDecimalNumber(ref byte[] rawData, long newValue, int offset, int length)
        {
            try
            {
                byte[] convertValue = convertIntegerToByteValues(newValue, length);
                int converterIterator = 0;
                for (int count = offset; count < (offset + length); count++)
                {
                    rawData[count] = convertValue[converterIterator];
                    converterIterator++;
                }
                return true;
            }
            catch (Exception exp)
            {
                Console.WriteLine("setDecimalNumber Error: {0}", exp.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Splits the value into bytelength bytes, lowest first, the inverse of getDecimalNumber:
        /// 300 with length 2 gives 0x2C, 0x01.
        /// </summary>
        private byte[] convertIntegerToByteValues(long intValue, int bytelength)
        {
            long maxValueForConvert = 0x00ff;
            for (int rangeIterator = 0; rangeIterator < bytelength; rangeIterator++)
            {
                maxValueForConvert = maxValueForConvert << 8;
                maxValueForConvert += 0x00ff;
            }
            // A value above the limit built in the loop yields an all-zero array instead of its
            // bytes.
            if (intValue > maxValueForConvert)
                return new byte[bytelength];

            byte[] returnByteValue = new byte[bytelength];
            for (int byteIterator = 0; byteIterator < bytelength; byteIterator++)
            {
                long tempValue = intValue & 0x00ff;
                returnByteValue[byteIterator] = (byte)tempValue;
                intValue = intValue >> 8;
            }

            return returnByteValue;
        }

        /// <summary>
        /// Encodes two decimal digits per byte, with the most significant digits in the last byte
        /// so that getBCDNumber reads them back in order. With 1234 and length 2: byte 1 becomes
        /// 0x12, byte 0 becomes 0x34.
        /// </summary>
        private byte[] convertIntegerToBCDValue(long intValue, int length)
        {
            long tmpValue = intValue;
            byte[] returnValue = new byte[length];
            Array.Clear(returnValue, 0, length);
            for (int counter = length; counter > 0; counter--)
            {
                // For byte counter-1, 10^(2c-1) isolates its high digit and 10^(2c-2) its low
                // digit; for counter 2 these are 1000 and 100.
                long removeValue = (long)Math.Pow(10, counter * 2 - 1);
                int rightHalf = (int)(tmpValue / removeValue);

                tmpValue -= (removeValue * rightHalf);

                removeValue = (long)Math.Pow(10, counter * 2 - 2);
                int leftHalf = (int)(tmpValue / removeValue);
                tmpValue -= (removeValue * leftHalf);


                // High digit goes in the upper nibble, low digit in the lower nibble.
                int convertValue = rightHalf;
                convertValue = convertValue << 4;
                if (leftHalf != 0)
                {
                    convertValue = convertValue | leftHalf;
                }
                returnValue[counter - 1] = (byte)convertValue;
            }
            return returnValue;
        }

        /// <summary>
        /// Decodes up to length bytes, stopping at the first zero byte, with Encoding.Default, then
        /// trims surrounding spaces; a field that starts with zero gives an empty string, which the
        /// imports treat as an empty record.
        /// </summary>
        private string getString(byte[] rawData, int offset, int length)
        {
            int stringByteArrayLength = 0;
            for (int count = offset; count < (length + offset); count++)
            {
                if (rawData[count] == 0x00)
                    break;
                stringByteArrayLength++;
            }
            // Only the bytes before the terminator are decoded.
            string rtnString = System.Text.Encoding.Default.GetString(rawData, offset, stringByteArrayLength);
            return rtnString.Trim();
        }

        /// <summary>
        /// Writes each character's low 8 bits into the field and fills the rest with zeros; e.g.
        /// "Tea" in a 25-byte field takes 3 bytes followed by 22 zeros, and text over 25 characters
        /// is cut off.
        /// </summary>
        private bool setStringInRAWData(ref byte[] rawData, string setString, int offset, int length)
        {

            try
            {
                // The cast to byte keeps only the low 8 bits of each char.
                char[] inputStr = setString.ToCharArray();
                int inputIterator = 0;
                for (int count = offset; count < (length + offset); count++)
                {
                    if (inputIterator < inputStr.Length)
                        rawData[count] = (byte)inputStr[inputIterator];
                    else
                        rawData[count] = 0x00;
                    inputIterator++;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #region byteFunctions

        private byte getByteValue(byte[] rawData, int offset)
        {
            return rawData[offset];

        }

        /// <summary>
        /// Stores one byte, e.g. a tax bitmask, at the given offset.
        /// </summary>
        private bool setByteValue(ref byte[] rawData, byte newValue, int offset)
        {
            if (rawData.Length < offset)
                return false;
            rawData[offset] = newValue;

            return true;
        }

        /// <summary>
        /// Bit 0 is the lowest bit (0x01) and bit 7 the highest (0x80); negative positions fall
        /// into default and give false.
        /// </summary>
        private bool isBitSet(byte byteValue, int bitPosition)
        {
            if (bitPosition >= 8)// byte haben 8 stellen 2^7 ist der größte wert
                return false;
            int mask = 0;
            switch (bitPosition)
            {
                case 0:
                    {
                        mask = (byteValue & 0x01);
                        break;
                    }
                case 1:
                    {
                        mask = (byteValue & 0x02);
                        break;
                    }
                case 2:
                    {
                        mask = (byteValue & 0x04);
                        break;
                    }
                case 3:
                    {
                        mask = (byteValue & 0x08);
                        break;
                    }
                case 4:
                    {
                        mask = (byteValue & 0x10);
                        break;
                    }
                case 5:
                    {
                        mask = (byteValue & 0x20);
                        break;
                    }
                case 6:
                    {
                        mask = (byteValue & 0x40);
                        break;
                    }
                case 7:
                    {
                        mask = (byteValue & 0x80);
                        break;
                    }
                default:
                    {
                        mask = 0x00;
                        break;
                    }
            }
            if (mask == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Only ORs the chosen bit in and never clears bits, so callers start from a zero byte;
        /// negative positions return false.
        /// </summary>
        private bool setBit(ref byte newTaxByte, int bitPosition)
        {
            if (bitPosition >= 8)// byte haben 8 stellen 2^7 ist der größte wert
                return false;

            switch (bitPosition)
            {
                case 0:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x01);
                        break;
                    }
                case 1:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x02);
                        break;
                    }
                case 2:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x04);
                        break;
                    }
                case 3:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x08);
                        break;
                    }
                case 4:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x10);
                        break;
                    }
                case 5:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x20);
                        break;
                    }
                case 6:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x40);
                        break;
                    }
                case 7:
                    {
                        newTaxByte = (byte)(newTaxByte | 0x80);
                        break;
                    }
                default: return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Only the exact value 0x10 counts; a status byte with any other bit also set means no
        /// scancode.
        /// </summary>
        private bool isScancodeActive(byte statusByte)
        {
            if (statusByte == 0x10)
                return true;

            return false;
        }

        #region BCDEncoding
        /// <summary>
        /// Reads bytes from last to first and writes each byte's high nibble before its low nibble,
        /// so bytes 0x34, 0x12 give "1234"; 8 bytes always give 16 characters, leading zeros
        /// included.
        /// </summary>
        private string getBCDNumber(byte[] plu, int offset,int length)
        {
            System.Text.StringBuilder rtnStr = new System.Text.StringBuilder();
            for (int count = (offset + length)-1; count >= offset; count--)
            {
                // High nibble is the earlier digit, matching the order written by
                // convertIntegerToBCDValue.
                byte rightHalf = (byte)((plu[count] >> 4) & 0x0f);
                byte leftHalf = (byte)(plu[count] & 0x0f);


                rtnStr.Append(rightHalf);
                rtnStr.Append(leftHalf);
            }
            return rtnStr.ToString();
        }

        /// <summary>
        /// Parses the digit string, converts it to BCD and copies it into the buffer; a parse error
        /// or an index past the buffer is logged and returns false.
        /// </summary>
        private bool setBCDNumber(ref byte[] data, string bcdNumber, int offset, int length)
        {
            try
            {
                long intValue = Int64.Parse(bcdNumber);

                byte[] convertValue = convertIntegerToBCDValue(intValue, length);
                int converterIterator = 0;
                for (int count = offset; count < (offset + length); count++)
                {
                    data[count] = convertValue[converterIterator];
                    converterIterator++;
                }
                return true;
            }
            catch (Exception exp)
            {
                Console.WriteLine("setBCDNumber Error: {0}", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// Encodes a signed value with up to three decimals as a status byte plus BCD digits. 12.5
        /// becomes "12.500", the trailing zeros are dropped, giving digits "125" with decimal count
        /// 1; -3.25 sets bit 0x80 and gives "325" with count 2, status 0x82.
        /// </summary>
        private bool setBCDValue(ref byte[] rawData, double newBCDValue, int signOffset, int numberOffset, int numberLength)
        {
            // Clears the status byte first because the sign and decimal setters only OR bits in.
            rawData[signOffset] = 0x00;

            if (newBCDValue < 0)
            {
                if (!setIsNegativ(ref rawData[signOffset]))
                    return false;
                newBCDValue = newBCDValue * -1;
            }

            int decSignCounter = 0;
            // "F3" and the separator lookup both follow the current culture, so the separator test
            // matches; at most three fraction digits appear, which stays within setDecimalCounts's
            // limit of 3.
            string tmpStr = newBCDValue.ToString("F3");
            string bcdString = string.Empty;
            string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool decimalSeparatorFound = false;
            for (int count = tmpStr.Length - 1; count >= 0; count--)
            {
                if (tmpStr[count] == decimalSeparator[0])//new decimal number start
                {
                    decimalSeparatorFound = true;
                }
                else
                {
                    // Fraction digits are scanned from the right: zeros are skipped until the
                    // first non-zero digit, after which all are kept, so "1.050" yields "105" with
                    // count 2 and "100.000" yields "100" with count 0.
                    if ((tmpStr[count] != '0' || decSignCounter > 0) && !decimalSeparatorFound)
                    {
                        bcdString = tmpStr[count] + bcdString;
                        decSignCounter++;
                    }
                    // Every integer-part digit is prepended once the separator has been passed.
                    if (decimalSeparatorFound)
                    {
                        bcdString = tmpStr[count] + bcdString;
                    }
                }

            }
            
            // Sets the low nibble alongside the sign bit set above, e.g. 0x80 | 2 = 0x82.
            if (!setDecimalCounts(ref rawData[signOffset], decSignCounter))
                return false;

            // Digits go to the 8 bytes after the status byte, with the lowest digits in the first
            // byte.
            return setBCDNumber(ref rawData,bcdString,numberOffset,numberLength);
        }

        /// <summary>
        /// Bit 0x80 of a stock status byte marks a negative value.
        /// </summary>
        private bool isNegativ(byte statusByte)
        {
            if ((statusByte & 0x80) == 0x80)
                return true;

            return false;
        }

        /// <summary>
        /// Sets the sign bit and leaves the decimal nibble as it is.
        /// </summary>
        private bool setIsNegativ(ref byte statusByte)
        {
            statusByte = (byte)(statusByte | 0x80);
            return true;
        }

        /// <summary>
        /// Low nibble of the status byte, e.g. 0x82 gives 2.
        /// </summary>
        private int getDecimalCounts(byte statusByte)
        {
            return statusByte & 0x0f;
        }

        /// <summary>
        /// ORs the count into the low nibble, so the nibble must be zero beforehand, as setBCDValue
        /// ensures; counts outside 0 to 3 are rejected.
        /// </summary>
        private bool setDecimalCounts(ref byte statusByte, int decimalCount)
        {
            if (decimalCount > 3 || decimalCount < 0)
                return false;

            statusByte = (byte)(statusByte | decimalCount);
            return true;
        }
        #endregion
        #endregion
        #endregion
    }
}
