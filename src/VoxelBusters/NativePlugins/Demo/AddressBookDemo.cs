/*
 * Declares the layout and contact-data fields of an address-book demo built on
 * NPDisabledFeatureDemo; row height is editable in the inspector and defaults to 150.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

		[SerializeField]
		private float m_eachRowHeight		= 150f;

		private float m_eachColumnWidth;

		// Contacts info
		private AddressBookContact[]	m_contactsInfo;
		private Texture[]				m_contactPictures;
		private int						m_maxContactsToRender	= 50;
		
		private GUIScrollView			m_contactsScrollView;
		
		#endregion
	}
}
