using System.Runtime.InteropServices;
using System.Diagnostics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The stream gets two ushort 1 values; this type stores no fields of its own.
    /// </summary>
    internal static unsafe void Write(aCLEOperation_RemoveChildren* pThis, bCOStream* a_stream)
    {
        StreamWrite(a_stream, (ushort)1);
        StreamWrite(a_stream, (ushort)1);
    }

    internal static unsafe int GetKind(aCLEOperation_RemovePropertySets* pThis)
    {
        // Each operation type returns a fixed number that differs from every other type shown
        // here, so these values should not be reused or changed.
        return 4;
    }

    internal static unsafe void Write(aCLEOperation_RemovePropertySets* pThis, bCOStream* a_stream)
    {
        StreamWrite(a_stream, (ushort)1);
        // Layout: a version word, then the data at offset 8, then a closing word. A reader must
        // take them in this same order.
        WriteStringArray(a_stream, (StringArray*)((byte*)pThis + 8));
        StreamWrite(a_stream, (ushort)1);
    }

    internal static unsafe int GetKind(aCLEOperation_ReplacePropertySets* pThis)
    {
        return 2;
    }

    internal static unsafe void Write(aCLEOperation_ReplacePropertySets* pThis, bCOStream* a_stream)
    {
        StreamWrite(a_stream, (ushort)1);
        // The bytes at offsets 48 and 49 are written as bools before the proxy at offset 20 and
        // the data at offset 8; the read side has to follow this order.
        StreamWrite(a_stream, *((byte*)pThis + 48) != 0);
        StreamWrite(a_stream, *((byte*)pThis + 49) != 0);
        StreamWriteEntityProxy(a_stream, (eCEntityProxy*)((byte*)pThis + 20));
        WriteStringArray(a_stream, (StringArray*)((byte*)pThis + 8));
        StreamWrite(a_stream, (ushort)1);
    }

    internal static unsafe int GetKind(aCLEOperation_Select* pThis)
    {
        // Fixed number for the select operation, distinct from the other operation types.
        return 6;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Apply(aCLEOperation_Select* pThis, eCEntity* a_pEntity)
    {
        object pMainForm = null;
        // If GetEditorMainApp returns null, pMainForm stays null and the cast and call below run on
        // a null reference.
        if (GetEditorMainApp() != null)
        {
            aCEditorMainApp* pApp = GetEditorMainApp();
            // The app's m_hFormMainApp is treated as a GCHandle to the main form; FromIntPtr needs
            // it to be a live, allocated handle.
            GCHandle hForm = GCHandle.FromIntPtr(new IntPtr(pApp->m_hFormMainApp));
            pMainForm = hForm.Target;
        }
        ((Genome.aCFormMainApp)pMainForm).DoSelectEntity(a_pEntity, true);
        // Always reports success; whatever DoSelectEntity does is not checked.
        return true;
    }

    internal static unsafe void Write(aCLEOperation_Select* pThis, bCOStream* a_stream)
    {
        StreamWrite(a_stream, (ushort)1);
        StreamWrite(a_stream, (ushort)1);
    }

    internal static unsafe int GetKind(aCLEOperation_UpdateCollisionMeshes* pThis)
    {
        // Fixed number for the collision mesh update, distinct from the other operation types.
        return 13;
    }

    internal static unsafe void Write(aCLEOperation_UpdateCollisionMeshes* pThis, bCOStream* a_stream)
    {
        StreamWrite(a_stream, (ushort)1);
        StreamWrite(a_stream, (ushort)1);
    }

    internal static unsafe void DestroyAmbientSound(gSAmbientSound* pThis)
    {
        // Only the bCString at offset 12 is passed to StringDestruct; nothing else in the struct is
        // touched here.
        StringDestruct((bCString*)((byte*)pThis + 12));
    }

    internal static unsafe void DestroySCMChangesInfo(GESSCMChangesInfo* pThis)
    {
        // A zero data word means there is nothing to release, so a second call is harmless.
        uint uData = (uint)(*(int*)pThis);
        if (uData != 0u)
        {
            int* pCount = (int*)((byte*)pThis + 8);
            // DestroyStrings receives the data and the count from offset 8 before FreeMemory frees
            // the block; the block must still be valid while DestroyStrings runs.
            DestroyStrings(uData, *pCount);
            // The three words are cleared only after the free, so this object never keeps a
            // pointer to freed memory.
            FreeMemory(GetMemoryAdmin(), (void*)(*(int*)pThis));
            *(int*)pThis = 0;
            *(int*)((byte*)pThis + 4) = 0;
            *pCount = 0;
        }
    }

    internal static unsafe void DestroySCMOpenedInfo(GESSCMOpenedInfo* pThis)
    {
        DestroySCMFileOpenInfoArray((FileOpenInfoArray*)pThis);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hfy(aCSCMClient* pThis)
    {
        // Always returns true, with no condition.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SCMClientMergeFiles(aCSCMClient* pThis, bCString* a_strFileBase, bCString* a_strFileYours, bCString* a_strFileTheirs, bCString* a_strFileResult)
    {
        // Always returns true; none of the four file name strings is read.
        return true;
    }

    internal static unsafe int GetSCMInfoCount(vx* pThis)
    {
        // Returns the word at offset 4 of the struct.
        return *(int*)((byte*)pThis + 4);
    }

    internal static unsafe void DestroySCMFileOpenInfoArray(FileOpenInfoArray* pThis)
    {
        uint uData = (uint)(*(int*)pThis);
        if (uData != 0u)
        {
            // Elements are 48 bytes apart, and DestroySCMFileOpenInfo runs on each one before the
            // whole block is freed. Example: with a count of 3, DestroySCMFileOpenInfo sees the
            // data, data+48 and data+96.
            int iCount = *(int*)((byte*)pThis + 8);
            GESSCMFileOpenInfo* pInfo = (GESSCMFileOpenInfo*)uData;
            while (iCount != 0)
            {
                iCount = iCount - 1;
                DestroySCMFileOpenInfo(pInfo);
                pInfo = (GESSCMFileOpenInfo*)((byte*)pInfo + 48);
            }
            // After the free, the data, the word at offset 4 and the count are all zeroed; a zero
            // data word makes later calls do nothing.
            FreeMemory(GetMemoryAdmin(), (void*)(*(int*)pThis));
            *(int*)pThis = 0;
            *(int*)((byte*)pThis + 4) = 0;
            *(int*)((byte*)pThis + 8) = 0;
        }
    }

    /// <summary>
    /// Destroys the a_iCount file names of a change list.
    /// </summary>
    internal static unsafe void DestroyStrings(uint a_pData, int a_iCount)
    {
        for (int i = 0; i < a_iCount; i++)
            StringDestruct((bCString*)a_pData + i);
    }

    /// <summary>
    /// Destroys the two strings of an opened-file record.
    /// </summary>
    internal static unsafe void DestroySCMFileOpenInfo(GESSCMFileOpenInfo* pThis)
    {
        StringDestruct((bCString*)pThis);
        StringDestruct((bCString*)pThis + 1);
    }

    internal static unsafe void CapitalizeWordsRemoveUnderscores(bCString* a_strName)
    {
        if (!StringIsEmpty(a_strName))
        {
            // Names already judged empty by StringIsEmpty are left alone; otherwise the buffer from
            // StringGetBuffer (sized by StringGetLength) is recased in place from its start.
            sbyte* pChar = StringGetBuffer(a_strName, StringGetLength(a_strName));
            bool bNewWord = true;
            while (*pChar != 0)
            {
                sbyte cChar = *pChar;
                // Underscore, dot, space and tab are word separators. They are kept as they are
                // and only mark that the next character starts a new word.
                if (cChar == '_' || cChar == '.' || cChar == ' ' || cChar == '\t')
                {
                    bNewWord = true;
                }
                else if (bNewWord)
                {
                    *pChar = (sbyte)toupper(cChar);
                    bNewWord = false;
                }
                else
                {
                    *pChar = (sbyte)tolower(cChar);
                    bNewWord = false;
                }
                pChar++;
            }
            // After recasing, the string is passed to StringReleaseBuffer with -1 and then to
            // StringRemoveChar with an underscore; the casing pass is finished before either call
            // runs.
            StringReleaseBuffer(a_strName, -1);
            StringRemoveChar(a_strName, (sbyte)'_');
        }
    }

    internal static unsafe void ReportImageCompileProgress(Genome.GUIImageGroupListener* pThis, int a_iPass, int a_iPassCount, int a_iItem, int a_iItemCount)
    {
        // The word at offset 4 is a GCHandle to the preview form. A null target skips the progress
        // callback instead of failing.
        GCHandle hPreview = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)pThis + 4)));
        if (hPreview.Target != null)
        {
            ((Genome.aCFormGUIToolboxPreview)hPreview.Target).OnCompile(a_iPass, a_iPassCount, a_iItem, a_iItemCount);
        }
    }

    internal static unsafe int GetKind(aCLEOperation_SetCreator* pThis)
    {
        // Fixed number for the set-creator operation, distinct from the other operation types.
        return 11;
    }

    internal static unsafe void Write(aCLEOperation_SetCreator* pThis, bCOStream* a_stream)
    {
        StreamWrite(a_stream, (ushort)1);
        // The template proxy at offset 8 sits between the two version words.
        StreamWriteEntityProxy(a_stream, (eCTemplateEntityProxy*)((byte*)pThis + 8));
        StreamWrite(a_stream, (ushort)1);
    }
}

[StructLayout(LayoutKind.Sequential, Size=4), DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
public partial struct bCString
{
    [SpecialName]
    public static unsafe void CopyConstruct(bCString* pThis, bCString* a_pSource)
    {
        Module1.StringCopyConstruct(pThis, a_pSource);
    }

    [SpecialName]
    public static unsafe void Destruct(bCString* pThis)
    {
        Module1.StringDestruct(pThis);
    }

}

[StructLayout(LayoutKind.Sequential, Size=16), DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
internal struct bCQuaternion
{
    [SpecialName]
    public static unsafe void CopyConstruct(bCQuaternion* pThis, bCQuaternion* a_pSource)
    {
        Module1.QuaternionCopyConstruct(pThis, a_pSource);
    }

    [SpecialName]
    public static unsafe void Destruct(bCQuaternion* pThis)
    {
        Module1.QuaternionDestruct(pThis);
    }

}
    
[StructLayout(LayoutKind.Sequential, Size=4), DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
public struct bCUnicodeString
{
    [SpecialName]
    public static unsafe void CopyConstruct(bCUnicodeString* pThis, bCUnicodeString* a_pSource)
    {
        Module1.UnicodeStringCopyConstruct(pThis, a_pSource);
    }

    [SpecialName]
    public static unsafe void Destruct(bCUnicodeString* pThis)
    {
        Module1.UnicodeStringDestruct(pThis);
    }

}
    
namespace Genome
{
    /// <summary>
    /// Informs the Genome.Designer that there is new Debug Output.
    /// </summary>
    public class aCDebugOutputEventArgs : EventArgs
    {
        public string m_pstrOutput;
        public bool m_bWarningError;

        public aCDebugOutputEventArgs(string a_pstrOutput, [MarshalAs(UnmanagedType.U1)] bool a_bWarningError)
        {
            this.m_pstrOutput = a_pstrOutput;
            this.m_bWarningError = a_bWarningError;
        }

        public aCDebugOutputEventArgs()
        {
            // A default-built instance has no text and is not flagged as a warning or error.
            this.m_pstrOutput = null;
            this.m_bWarningError = false;          
        }
    }
    
    /// <summary>
    /// Informs the Genome.Designer there was something with the Local Config or Runtime Config (EventType is loading / saving).
    /// </summary>
    public class aCLoadSaveConfigEventArgs : EventArgs
    {
        public unsafe eCConfigFile* m_pLocalConfigFile;
        
        public unsafe aCLoadSaveConfigEventArgs(eCConfigFile* a_pLocalConfigFile)
        {
            m_pLocalConfigFile = a_pLocalConfigFile;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that rendering could be active (turned on) or inactive (turned off). 
    /// </summary>
    public class aCEnableRenderingEventArgs : EventArgs
    {
        public bool m_bEnableRendering;

        public aCEnableRenderingEventArgs([MarshalAs(UnmanagedType.U1)] bool a_bEnable)
        {
            m_bEnableRendering = a_bEnable;
        } 

        public aCEnableRenderingEventArgs()
        {
            // By default rendering is turned on.
            m_bEnableRendering = true;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that selection could be active (turned on) or inactive (turned off). 
    /// </summary>
    public class aCSelectionEnableEventArgs : EventArgs
    {
        public bool m_bSelectionEnable;

        public aCSelectionEnableEventArgs([MarshalAs(UnmanagedType.U1)] bool a_bEnable)
        {
            m_bSelectionEnable = a_bEnable;
        }

        public aCSelectionEnableEventArgs()
        {
            // By default selection is turned on.
            m_bSelectionEnable = true;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that deletion could be active (turned on) or inactive (turned off). 
    /// </summary>
    public class aCDeletionEnableEventArgs : EventArgs
    {
        public bool m_bDeletionEnable;

        public aCDeletionEnableEventArgs([MarshalAs(UnmanagedType.U1)] bool a_bEnable)
        {
            m_bDeletionEnable = a_bEnable;
        }

        public aCDeletionEnableEventArgs()
        {
            // By default deletion is turned on.
            m_bDeletionEnable = true;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that a sector was removed.
    /// </summary>
    public class aCSectorRemovedEventArgs : EventArgs
    {
        public unsafe gCSector* m_pSector;

        public unsafe aCSectorRemovedEventArgs(gCSector* a_pSector)
        {
            m_pSector = a_pSector;
        }

        public unsafe aCSectorRemovedEventArgs()
        {
            m_pSector = null;
        }

        public unsafe gCSector* Sector
        {
            get
            {
                return m_pSector;
            }
            set
            {
                m_pSector = value;
            }
        }
    }   

    /// <summary>
    /// Informs the Genome.Designer that a sector was updated. (e.g. faces where tweaked)
    /// </summary>
    public class aCSectorUpdatedEventArgs : EventArgs
    {
        public unsafe gCSector* m_pSector;

        public unsafe aCSectorUpdatedEventArgs(gCSector* a_pSector)
        {
            m_pSector = a_pSector;
        }

        public unsafe aCSectorUpdatedEventArgs()
        {
            m_pSector = null;
        }

        public unsafe gCSector* Sector
        {
            get
            {
                return m_pSector;
            }
            set
            {
                m_pSector = value;
            }
        }
    }   
   
    /// <summary>
    /// Informs the Genome.Designer that the active (that is editable) sector changed. 
    /// </summary>
    public class aCActiveSectorChangedEventArgs : EventArgs
    {
        public unsafe gCSector* m_pSector;

        public unsafe aCActiveSectorChangedEventArgs(gCSector* a_pSector)
        {
            m_pSector = a_pSector;
        }

        public unsafe aCActiveSectorChangedEventArgs()
        {
            m_pSector = null;
        }

        public unsafe gCSector* Sector
        {
            get
            {
                return m_pSector;
            }
            set
            {
                m_pSector = value;
            }
        }
    }   

    /// <summary>
    /// Informs the Genome.Designer that an entity is newly selected or that an entity should be added to the interactive selection list.
    /// </summary>
    public class aCSelectEntityEventArgs : EventArgs
    {
        public unsafe eCEntity* m_pSelectedEntity;
        public bool m_bIsMultiSelection;

        public unsafe aCSelectEntityEventArgs(eCEntity* a_pEntity, [MarshalAs(UnmanagedType.U1)] bool a_bIsMultiSelection)
        {
            m_pSelectedEntity = a_pEntity;
            m_bIsMultiSelection = a_bIsMultiSelection;
        }

        public unsafe aCSelectEntityEventArgs(eCEntity* a_pEntity)
        {
            m_pSelectedEntity = a_pEntity;
            // Without the flag, the entity counts as a single selection rather than being added to
            // a multi-selection.
            m_bIsMultiSelection = false;
        }

        public unsafe aCSelectEntityEventArgs()
        {
            m_pSelectedEntity = null;
            m_bIsMultiSelection = false;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that an entity will be deleted from the game world.
    /// </summary>
    public class aCDeleteEntityEventArgs : EventArgs
    {
        public unsafe eCEntity* m_pDeletedEntity;

        public unsafe aCDeleteEntityEventArgs(eCEntity* a_pEntity)
        {
            m_pDeletedEntity = a_pEntity;
        }

        public unsafe aCDeleteEntityEventArgs()
        {
            m_pDeletedEntity = null;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that an entity was inserted into the game world.
    /// </summary>
    public class aCInsertEntityEventArgs : EventArgs
    {
        public unsafe eCEntity* m_pInsertedEntity;

        public unsafe aCInsertEntityEventArgs(eCEntity* a_pEntity)
        {
            m_pInsertedEntity = a_pEntity;
        }

        public unsafe aCInsertEntityEventArgs()
        {
            m_pInsertedEntity = null;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that an entity is placed in the game world.
    /// </summary>
    public class aCPlaceEntityEventArgs : EventArgs
    {
        public unsafe eCEntity* m_pPlacedEntity;
        public bool m_bDoAutoCopy;

        public unsafe aCPlaceEntityEventArgs(eCEntity* a_pEntity, [MarshalAs(UnmanagedType.U1)] bool a_bAutoCopy)
        {
            m_pPlacedEntity = a_pEntity;
            m_bDoAutoCopy = a_bAutoCopy;
        }

        public unsafe aCPlaceEntityEventArgs(eCEntity* a_pEntity)
        {
            m_pPlacedEntity = a_pEntity;
            // Auto copy defaults to on both here and in the parameterless constructor.
            m_bDoAutoCopy = true;
        }

        public unsafe aCPlaceEntityEventArgs()
        {
            m_pPlacedEntity = null;
            m_bDoAutoCopy = true;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that an entity was moved in the (ValueTree) Hierarchy.
    /// </summary>
    public class aCEntityHierachyChangedEventArgs : EventArgs
    {
        public unsafe eCEntity* m_pMovedEntity;
        public unsafe eCEntity* m_pLastParentEntity;

        public unsafe aCEntityHierachyChangedEventArgs(eCEntity* a_pMovedEntity, eCEntity* a_pLastParent)
        {
            m_pMovedEntity = a_pMovedEntity;
            m_pLastParentEntity = a_pLastParent;
        }

        public unsafe aCEntityHierachyChangedEventArgs(eCEntity* a_pMovedEntity)
        {
            m_pMovedEntity = a_pMovedEntity;
            // When no earlier parent is given it is left null, so handlers must expect a null
            // parent.
            m_pLastParentEntity = null;
        }

        public unsafe aCEntityHierachyChangedEventArgs()
        {
            m_pMovedEntity = null;
            m_pLastParentEntity = null;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that an entity was changed (property).
    /// </summary>
    public class aCPropertyChangedEventArgs : EventArgs
    {
        public unsafe eCEntity* m_pCurrentEntity;

        public unsafe aCPropertyChangedEventArgs(eCEntity* a_pEntity)
        {
            m_pCurrentEntity = a_pEntity;
        }

        public unsafe aCPropertyChangedEventArgs()
        {
            m_pCurrentEntity = null;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that a world shall be saved.
    /// </summary>
    public class aCWorldSaveEventArgs : EventArgs
    {
        public unsafe gCWorld* m_pCurrentWorld;

        public unsafe aCWorldSaveEventArgs(gCWorld* a_pWorld)
        {
            m_pCurrentWorld = a_pWorld;
        }

        public unsafe aCWorldSaveEventArgs()
        {
            m_pCurrentWorld = null;
        }
    }

    /// <summary>
    /// Informs the Genome.Designer that a picking operation occured.
    /// </summary>
    public class aCPickingCompletedEventArgs : EventArgs
    {
        public unsafe PointerArray* m_parrPickedEntities;

        public unsafe aCPickingCompletedEventArgs()
        {
            // Starts out null; nothing in this class fills it in.
            m_parrPickedEntities = null;
        }

    }//class aCPickingCompletedEventArgs



    /// <summary>
    /// File Dialog class for the Genome.Designer.
    /// </summary>
    internal class aCFileDialog
    {
        protected System.Windows.Forms.OpenFileDialog m_pOpenDialog;
        
        protected string m_pstrTitle;
        protected string m_pstrFileExt;
        protected string m_pstrFilter;
      
        protected string m_pstrDirPath;

        protected bool m_bReadOnly;
        protected bool m_bMultiSelect;
               
        /// <summary>
        /// This is the Title of the open file dialog.
        /// </summary>
        public string Title
        {
            set
            {
                m_pstrTitle = value;
            }
        }

        /// <summary>
        /// This is the used file Extension.
        /// </summary>
        public string FileExt
        {
            set
            {
                m_pstrFileExt = value;
            }
        }

        /// <summary>
        /// This is the Filter wich is used in the open file dialog.
        /// </summary>
        public string Filter
        {
            set
            {
                m_pstrFilter = value;
            }
        }

        public bool ReadOnly
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bReadOnly = value;
            }
        }

        public bool MultiSelect
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bMultiSelect;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bMultiSelect = value;
            }
        }

        public string[] FileNames
        {
            get
            {
                // Both getters use the dialog made in Create; after Invalidate or Destroy it is
                // null and these throw.
                return m_pOpenDialog.FileNames;
            }
        }

        public string FileName
        {
            get
            {
                return m_pOpenDialog.FileName;
            }
        }
            
        /// <summary>
        /// This function destroys the data handled by this class. 
        /// </summary>
        protected virtual void Destroy()
        {
            // Only drops references through Invalidate; the dialog itself is not disposed here.
            Invalidate();
        }

        /// <summary>
        /// This function sets all pointers and handles to zero. 
        /// </summary>
        protected void Invalidate()
        {
            m_pOpenDialog = null;
            
            m_pstrTitle = null;
            m_pstrFileExt = null;
            m_pstrFilter = null;

            // The directory path is reset together with the rest, even though no setter for it
            // appears in this class.
            m_pstrDirPath = null;

            m_bReadOnly = false;
            m_bMultiSelect = false;
        }

        /// <summary>
        /// This function create the data handled by this class. (allocating)
        /// </summary>
        protected virtual int Create()
        {
            // Makes a new dialog on every call and returns 1; the constructor ignores that return
            // value.
            m_pOpenDialog = new System.Windows.Forms.OpenFileDialog();
            
            return 1;
        }

        public aCFileDialog()
        {
            // Fields are reset first so Create starts from a known state; Create is virtual and
            // may be overridden.
            Invalidate();
            Create();
        }

    }//class aCFileDialog
}
