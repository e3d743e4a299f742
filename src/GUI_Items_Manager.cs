/*
 * Declares enums for a manager's enter, settled and exiting stages, and for image, text and button
 * items.
 */
using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE {
	Enter,
	Settled,
	Exiting,
	ExitComplete
}

public enum eGUI_ITEM_TYPE {
	Image,
	Text,
	Button
}
