using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Genome
{
	/// <summary>
	/// One image group: the folder of its images; compiling packs them into one image named after
	/// the group.
	/// </summary>
	public class GUIImageGroup
	{
		public string Name { get; set; }
		public string ImagePath { get; set; }
	}

	/// <summary>
	/// The image groups of one list file, written as plain XML.
	/// </summary>
	public class GUIImageGroupList : List<GUIImageGroup>
	{
	}

	/// <summary>
	/// The open image group list: its file, its modified state and the compile of its groups.
	/// </summary>
	public class GUIImageGroupContext
	{
		private const string		c_strFilter			= "Image group lists (*.xml)|*.xml|All files (*.*)|*.*";

		private GUIImageGroupList	m_pImageGroupList	= new GUIImageGroupList();
		private string				m_strFileName;
		private bool				m_bModified;

		public GUIImageGroupList ImageGroupList
		{
			get
			{
				return m_pImageGroupList;
			}
		}

		public bool Modified
		{
			get
			{
				return m_bModified;
			}
		}

		public void SetModified()
		{
			m_bModified	= true;
		}

		public bool New()
		{
			if( !this.CanDiscard() )
				return false;

			m_pImageGroupList	= new GUIImageGroupList();
			m_strFileName		= null;
			m_bModified			= false;
			return true;
		}

		public bool Open()
		{
			OpenFileDialog	pDialog	= new OpenFileDialog();
			pDialog.Filter	= c_strFilter;
			if( !this.CanDiscard() || DialogResult.OK != pDialog.ShowDialog() )
				return false;

			using( StreamReader pReader = new StreamReader( pDialog.FileName ) )
				m_pImageGroupList	= (GUIImageGroupList)new XmlSerializer( typeof( GUIImageGroupList ) ).Deserialize( pReader );
			m_strFileName		= pDialog.FileName;
			m_bModified			= false;
			return true;
		}

		public bool Save()
		{
			if( null == m_strFileName )
				return this.SaveAs();

			using( StreamWriter pWriter = new StreamWriter( m_strFileName ) )
				new XmlSerializer( typeof( GUIImageGroupList ) ).Serialize( pWriter, m_pImageGroupList );
			m_bModified			= false;
			return true;
		}

		public bool SaveAs()
		{
			SaveFileDialog	pDialog	= new SaveFileDialog();
			pDialog.Filter	= c_strFilter;
			if( DialogResult.OK != pDialog.ShowDialog() )
				return false;

			m_strFileName		= pDialog.FileName;
			return this.Save();
		}

		/// <summary>
		/// A group named after its image folder.
		/// </summary>
		public GUIImageGroup AddGroup( string a_strImagePath )
		{
			GUIImageGroup	pGroup	= new GUIImageGroup();
			pGroup.Name			= Path.GetFileName( a_strImagePath );
			pGroup.ImagePath	= a_strImagePath;
			m_pImageGroupList.Add( pGroup );
			m_bModified			= true;
			return pGroup;
		}

		/// <summary>
		/// Removes the first group of that name.
		/// </summary>
		public bool DeleteGroup( string a_strName )
		{
			int	iIndex	= m_pImageGroupList.FindIndex( pGroup => pGroup.Name == a_strName );
			if( iIndex < 0 )
				return false;

			m_pImageGroupList.RemoveAt( iIndex );
			m_bModified			= true;
			return true;
		}

		/// <summary>
		/// Each group's image goes next to the list file, or next to the group's image folder while
		/// the list has no file; the engine reports each step to the form's OnCompile.
		/// </summary>
		public bool Compile( GUIImageGroup[] a_arrGroups, aCFormGUIToolboxPreview a_pListener )
		{
			string[]	arrImagePaths	= new string[a_arrGroups.Length];
			string[]	arrOutputFiles	= new string[a_arrGroups.Length];
			for( int	i	= 0; i < a_arrGroups.Length; ++i )
			{
				string	strFolder	= Path.GetDirectoryName( m_strFileName ?? Path.GetFullPath( a_arrGroups[i].ImagePath ).TrimEnd( Path.DirectorySeparatorChar ) );
				arrImagePaths[i]	= a_arrGroups[i].ImagePath;
				arrOutputFiles[i]	= Path.Combine( strFolder, a_arrGroups[i].Name + ".png" );
			}

			return GUIImageCompiler.Compile( arrImagePaths, arrOutputFiles, a_pListener );
		}

		private bool CanDiscard()
		{
			return !m_bModified || DialogResult.Yes == MessageBox.Show( "Discard the changes to the image group list?", "GUI Image Compiler", MessageBoxButtons.YesNo );
		}
	}
}
