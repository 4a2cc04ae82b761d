namespace nsoftware.core
{
	internal class ipe67gc : ipe67y
	{
		internal ipe67gc(int code, nsoftware.core.j2cs.ipe67d message) : base(code, message)
		{
		}

		internal ipe67gc(int code) : base(code, null)
		{
		}

		public override nsoftware.core.j2cs.ipe67d a()
		{
			// Built-in text is picked only while no message text is set, so it is chosen once per
			// exception and then reused.
			if (na == null)
			{
				switch (mz)
				{
					case 445: na = nsoftware.core.j2cs.ipe67d.a("Error encoding.");
						break;
					case 446: na = nsoftware.core.j2cs.ipe67d.a("Error decoding.");
						break;
					case 447: na = nsoftware.core.j2cs.ipe67d.a("No more data.");
						break;
					case 305: na = nsoftware.core.j2cs.ipe67d.a("Unsupported version.");
						break;
					default:
						// The return value here is ignored; whatever na holds after this
						// call is returned below.
						base.a();
						break;
				}
			}
			nsoftware.core.j2cs.ipe67d e = na;
			return e;
		}
	}
}
