/*
 * Splits a slash-separated path into a root object and a list of NavItems, and the constructor
 * resolves the path straight away. The first segment must be "Application" or "App", which gives
 * the application passed in, or "$CurrentNode", which gives its Node. Each later segment becomes a
 * NavItem, either a plain name or name[criterion]. Nothing here looks up the items on the root.
 */
using System;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;

namespace ixneVio.ClassLib {
	public class ixneVioNavigator {
		private System.Collections.ArrayList _path;
		private object _root;
		private ixneVio.Data.Application _app;
		private string _uri;

		// Creates an ixneVio Path on application sata
		public static ixneVioNavigator ResolvPath(ixneVio.Data.Application app, string uri) {
			return new ixneVioNavigator(app,uri);
		}

		public ixneVioNavigator(ixneVio.Data.Application app, string uri) {
			_app = app;
			_uri = uri;
			ResolvUri();
		}

		// a uri is something like Application/Customers
		public System.Collections.ICollection Path { get {return _path; } }
		public object Root { get { return _root; } }
		public enum NavItemType { Reference, Selection }

		private void ResolvUri() {
			_root = null;
			_path = new System.Collections.ArrayList();
			
			System.Collections.ArrayList uriItems = new System.Collections.ArrayList(_uri.Split('/'));
			// A leading slash gives an empty first element, which is dropped, so "/App/Customers"
			// yields ["App","Customers"]. An empty uri ends up with no items and throws.
			if (uriItems.Count > 0 && uriItems[0] as string == string.Empty) uriItems.RemoveAt(0);
			if (uriItems.Count == 0) throw new System.Exception("Invalid Empty Uri");
			
			// get the rootitem
			if ((string)uriItems[0] == "Application" || (string)uriItems[0] == "App") {
				_root = _app;
			}else if ((string)uriItems[0] == "$CurrentNode") {
				_root = _app.Node; 
			}else {
				throw new System.Exception("Invalid Uri: Item " + (string)uriItems[0] + " is not a valid root instance");
			}
			uriItems.RemoveAt(0);

			// Now resolv all others			
			foreach (string uriItem in uriItems) {
				// Every remaining segment becomes an item, so a trailing slash adds an item with
				// an empty name.
				string criterion = null;
				string itemName = ParseField(uriItem,out criterion);

				_path.Add(new NavItem(itemName,criterion));
			}
		}
		// Separates a field name and an associated criterion
		private string ParseField(string fieldUri, out string criterion) {
			criterion = null;
			// For example, "Customers[Id=5]" gives the name "Customers" and the criterion "Id=5".
			// The text after '[' must end with ']', or the method throws.
			int p = fieldUri.IndexOf("[");
			if (p == -1) return fieldUri;
			string fieldName =fieldUri.Substring(0,p).Trim();
			string srchCriterion = fieldUri.Substring(p+1).Trim();
			if (srchCriterion[srchCriterion.Length-1] != ']') throw new System.Exception("Unbalanced OpenClose CriterionBracket in " + srchCriterion);
			srchCriterion = srchCriterion.Substring(0,srchCriterion.Length -1).Trim();
			
			criterion = srchCriterion;
			return fieldName;
			
		}
		public class NavItem {
			public NavItemType Type;
			public string Name;
			public string Selection;
			public NavItem(string fieldName) : this(fieldName,null) {}
			/// <summary>
			/// Any non-null selection, even an empty one from "A[]", makes the item a Selection.
			/// </summary>
			public NavItem(string fieldName, string selection) {
				Type = NavItemType.Reference;
				Name = fieldName;
				if (selection != null) {
					Selection = selection;
					Type = NavItemType.Selection;
				}
			}
		}
	}
}
