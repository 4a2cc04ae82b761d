/*
 * Subclass of ipe67eq whose constructor forwards both arguments to the base constructor, then
 * calls bf with "en".
 */
using System;
using System.Web;
using System.Windows.Forms;
using nsoftware.SynoVel;

using nsoftware.core.j2cs;
namespace nsoftware.core
{
	internal class ipe67en:ipe67eq
	{
		public ipe67en(Object first,Object second):base(first,second){bf("en");}
	}
}
