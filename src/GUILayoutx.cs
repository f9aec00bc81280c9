/*
 * Draws a vertical immediate-mode GUI list and returns the index of the selected item, for use
 * inside OnGUI with GUILayout. Each call reserves one layout rect per item, and nothing is kept
 * here, so the caller must store the returned index and pass it back on the next frame. The
 * shorter overloads default the style to the skin style named "List Item" and the double-click
 * callback to null.
 */
using UnityEngine;
using System;

public class GUILayoutx { 
	
	public static int SelectionList( int selected, GUIContent [] list ) {
		return SelectionList( selected, list, "List Item", null );
	}
	
	public static int SelectionList(int selected, GUIContent [] list, GUIStyle elementStyle) {
		return SelectionList( selected, list, elementStyle, null );
	}
	
	public static int SelectionList( int selected, GUIContent [] list, DoubleClickCallback callback ) {
		return SelectionList( selected, list, "List Item", callback );
	}
	
	/// <summary>
	/// Events are checked per item: a press inside a row selects it and consumes the event, the
	/// release of a second click calls callback with that index, and Repaint draws the row in its
	/// on state when it is selected. A double click therefore also selects the row on its press. An
	/// empty list returns selected unchanged.
	/// </summary>
	public static int SelectionList(int selected, GUIContent [] list, GUIStyle elementStyle, DoubleClickCallback callback) {
		for ( int i = 0; i < list.Length; i++ ) {
			Rect r = GUILayoutUtility.GetRect( list[i], elementStyle );
			bool hover = r.Contains(Event.current.mousePosition);
			if ( hover && Event.current.type == EventType.MouseDown ) {
				selected = i;
				Event.current.Use();
			} else if ( hover && callback != null && Event.current.type == EventType.MouseUp && Event.current.clickCount == 2 ) {
				callback(i);
				Event.current.Use();
			} else if (Event.current.type == EventType.Repaint ) {
				elementStyle.Draw( r, list[i], hover, false, i == selected, false );
			}
		}
		return selected;
	}
	
	public static int SelectionList (int selected, String[] list) {
		return SelectionList( selected, list, "List Item", null );
	}
	
	public static int SelectionList(int selected, String[] list, GUIStyle elementStyle) {
		return SelectionList( selected, list, elementStyle, null );
	}
	
	public static int SelectionList( int selected, String[] list, DoubleClickCallback callback ) {
		return SelectionList( selected, list, "List Item", callback );
	}
	
	public static int SelectionList(int selected, String[] list, GUIStyle elementStyle, DoubleClickCallback callback) {
		for ( int i = 0; i < list.Length; i++ ) {
			Rect r = GUILayoutUtility.GetRect( new GUIContent( list[i] ), elementStyle );
			bool hover = r.Contains(Event.current.mousePosition);
			if ( hover && Event.current.type == EventType.MouseDown ) {
				selected = i;
				Event.current.Use();
			} else if ( hover && callback != null && Event.current.type == EventType.MouseUp && Event.current.clickCount == 2 ) {
				callback(i);
				Event.current.Use();
			} else if (Event.current.type == EventType.Repaint ) {
				elementStyle.Draw( r, list[i], hover, false, i == selected, false );
			}
		}
		return selected;
	}
	
	/// <summary>
	/// Receives the index of the double-clicked item.
	/// </summary>
	public delegate void DoubleClickCallback( int index );
}
