/*
 * Builds the text of a dune_folder.txt file from layout settings and a list of icon items, and
 * writes it into a folder only when it differs from the file already there. A caller creates a
 * DuneFolder, may copy layout values from a template area with UpDateWithTemplates, adds entries
 * with AddItem and then calls Save. Save appends the global settings and then, through
 * CreateListItem, the per-item lines to the single dune_folder string before comparing it and
 * writing it.
 */
using System;
using System.IO;
using System.Linq;

namespace MyDuneMusic
{
	class DuneFolder {
		public struct Item {
			public string media_url;
			public string media_action;
			public string icon_path;
			public double icon_scale_factor;
			public double icon_sel_scale_factor;
			public string icon_valign;
			public string caption;

			/// <summary>
			/// Initializer of Item with simple params
			/// </summary>
			public Item(string icon_path) {
				// A struct constructor has to assign every field, so all defaults are set here:
				// empty url and caption, "browse" as the action, scale factors of 1.0 and centered
				// alignment; only icon_path comes from the caller.
				this.media_url = "";
				this.media_action = "browse";
				this.icon_path = icon_path;
				this.icon_scale_factor = 1.0;
				this.icon_sel_scale_factor = 1.0;
				this.icon_valign = "center";
				this.caption = "";
			}
		}

		/// <summary>
		/// Output buffer: it holds the first line of the file, and Save and CreateListItem append
		/// every later line with a "\r\n" prefix, so the text uses CRLF line breaks.
		/// </summary>
		string dune_folder = "use_icon_view=yes";
		public string _paint_path_box = "no";
		public string _system_files = "*.*";
		public string _background_path = "";
		public string _icon_path = "";
		public string _icon_valign = "center";
		public string _paint_content_box_background = "yes";
		public string _paint_icon_selection_box = "yes";
		public int _num_cols = 6;
		public int _num_rows = 4;
		public int _content_box_x = 50;
		public int _content_box_y = 35;
		public int _content_box_width = 1810;
		public int _content_box_height = 1000;
		public int _content_box_padding_left = 20;
		public int _content_box_padding_right = 20;
		public int _content_box_padding_top = 20;
		public int _content_box_padding_bottom = 20;
		public double _icon_scale_factor = 1.0;
		public double _icon_sel_scale_factor = 1.0;

		/// <summary>
		/// LesItems holds the items in the order they were added, and _NbItem is the index of the
		/// last one: -1 while the list is empty, and after any AddItem the array length equals
		/// _NbItem + 1.
		/// </summary>
		private Item[] LesItems;
		public int _NbItem = -1;

		/// <summary>
		/// Initializer of DuneFolder class
		/// </summary>
		public DuneFolder() {}

		/// <summary>
		/// Loads layout parameters from a template area
		/// </summary>
		public void UpDateWithTemplates(MyDuneMusic.Templates._AreaItems AeraItem) {
			// Copies only the grid, box, padding and scale values; icon path, alignment,
			// background and system_files keep their current values. Save reads these fields, so
			// this call must come before it.
			this._paint_content_box_background = AeraItem.paint_content_box_background;
			this._paint_icon_selection_box = AeraItem.paint_icon_selection_box;
			this._num_cols = AeraItem.num_cols;
			this._num_rows = AeraItem.num_rows;
			 		
			this._content_box_x = AeraItem.x;
			this._content_box_y = AeraItem.y;
			this._content_box_width = AeraItem.width;
			this._content_box_height = AeraItem.height;

			this._content_box_padding_left = AeraItem.Padding.left;
			this._content_box_padding_right = AeraItem.Padding.right;
			this._content_box_padding_top = AeraItem.Padding.top;
			this._content_box_padding_bottom = AeraItem.Padding.bottom;
			 		
			this._icon_scale_factor = AeraItem.icon_scale_factor;
			this._icon_sel_scale_factor = AeraItem.icon_sel_scale_factor;
		}

		/// <summary>
		/// Allows to tranform our list of items into dune_folder.txt entries
		/// </summary>
		private void CreateListItem() {
			// The bound is _NbItem inclusive, so an empty list (_NbItem = -1) writes nothing; item
			// 2, for example, yields seven lines from item.2.icon_path= to item.2.caption=, then
			// an empty line.
			for (int i = 0; i < _NbItem + 1; i++) {
				dune_folder += "\r\n" + "item." + i.ToString() + ".icon_path=" + LesItems[i].icon_path;
				// ToString follows the current culture, so 1.5 may print as "1,5"; replacing the
				// comma writes "1.5" in every case.
				dune_folder += "\r\n" + "item." + i.ToString() + ".icon_scale_factor=" + LesItems[i].icon_scale_factor.ToString().Replace(",", ".");
				dune_folder += "\r\n" + "item." + i.ToString() + ".icon_sel_scale_factor=" + LesItems[i].icon_sel_scale_factor.ToString().Replace(",", ".");
				dune_folder += "\r\n" + "item." + i.ToString() + ".icon_valign=" + LesItems[i].icon_valign;
				dune_folder += "\r\n" + "item." + i.ToString() + ".media_url=" + LesItems[i].media_url;
				dune_folder += "\r\n" + "item." + i.ToString() + ".media_action=" + LesItems[i].media_action;
				dune_folder += "\r\n" + "item." + i.ToString() + ".caption=" + LesItems[i].caption;
				dune_folder += "\r\n";
			}
		}

		/// <summary>
		/// Adds a new item to our list of artists
		/// </summary>
		public void AddItem(Item NouvelItem) {
			// The first call moves _NbItem from -1 to 0, and Array.Resize creates a one-element
			// array from null; each later call adds one slot at the end for the new item.
			_NbItem += 1;
			Array.Resize(ref LesItems, _NbItem + 1);
			LesItems[_NbItem] = NouvelItem;
		}

		/// <summary>
		/// Saves the dune_folder content into dune_folder.txt
		/// </summary>
		public bool Save(string Path) {
			dune_folder += "\r\n";
			dune_folder += "\r\n" + "system_files=" + _system_files;
			dune_folder += "\r\n";
			dune_folder += "\r\n" + "paint_path_box=no";
			dune_folder += "\r\n" + "paint_help_line=no";
			dune_folder += "\r\n";
			dune_folder += "\r\n" + "background_order=before_all";
			dune_folder += "\r\n" + "background_path=" + _background_path;
			dune_folder += "\r\n" + "paint_content_box_background=" + _paint_content_box_background;
			dune_folder += "\r\n";
			dune_folder += "\r\n" + "icon_path=" + _icon_path;
			dune_folder += "\r\n" + "icon_valign=" + _icon_valign;
			dune_folder += "\r\n" + "icon_scale_factor=" + _icon_scale_factor.ToString().Replace(",", ".");
			dune_folder += "\r\n" + "icon_sel_scale_factor=" + _icon_sel_scale_factor.ToString().Replace(",", ".");
			dune_folder += "\r\n" + "paint_icon_selection_box=" + _paint_icon_selection_box;
			dune_folder += "\r\n";
			dune_folder += "\r\n" + "num_cols=" + _num_cols.ToString();
			dune_folder += "\r\n" + "num_rows=" + _num_rows.ToString();
			dune_folder += "\r\n";
			dune_folder += "\r\n" + "content_box_x=" + _content_box_x.ToString();
			dune_folder += "\r\n" + "content_box_y=" + _content_box_y.ToString();
			dune_folder += "\r\n" + "content_box_width=" + _content_box_width.ToString();
			dune_folder += "\r\n" + "content_box_height=" + _content_box_height.ToString();
			dune_folder += "\r\n" + "content_box_padding_left=" + _content_box_padding_left.ToString();
			dune_folder += "\r\n" + "content_box_padding_right=" + _content_box_padding_right.ToString();
			dune_folder += "\r\n" + "content_box_padding_top=" + _content_box_padding_top.ToString();
			dune_folder += "\r\n" + "content_box_padding_bottom=" + _content_box_padding_bottom.ToString();
			dune_folder += "\r\n";
			CreateListItem();
			// Turns every backslash in the whole text into a forward slash, so Music\Covers\a.jpg
			// is written as Music/Covers/a.jpg; this runs before the comparison, so the converted
			// text is what gets compared.
			dune_folder = dune_folder.Replace("\\", "/");
			// Skip writing when the existing file is unchanged
			if (File.Exists(Path + "\\dune_folder.txt"))
			{
				String old_content = Fichiers.readFile(Path + "\\dune_folder.txt");
				// The comparison is exact, so any difference in case or line breaks counts as a
				// change; a false result tells the caller that nothing was written.
				if (old_content == dune_folder)
				{
					return false;
				}
			}
			Fichiers.WriteFile(dune_folder, Path + "\\dune_folder.txt");
			return true;
		}
	}
}
