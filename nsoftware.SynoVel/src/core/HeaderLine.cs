/*
 * Splits one header line at the position f gives for '=' into a trimmed tag and a trimmed value,
 * stripping surrounding double quotes from the value. When there is no '=', the trimmed line
 * becomes the tag. The getters read that value as text, bool, int or long, throwing ipe67y with
 * code 202 and the bad text in brackets when a conversion fails. All fields are set only in the
 * constructor.
 */
using System;

namespace nsoftware.core {
  internal class HeaderLine {
    private nsoftware.core.j2cs.ipe67d tag;
    private nsoftware.core.j2cs.ipe67d tagValue;
    private bool                       tagOnly;

    public HeaderLine(nsoftware.core.j2cs.ipe67d line) {
      int separator;

      // When line is null or its d() is 0, the constructor returns early, leaving tag and tagValue
      // null and tagOnly false.
      if ((line == null) || (line.d() == 0))
        return;

      separator = line.f("=");

      // The assignment inside the condition records whether f found no '=', and IsTagOnly reports
      // that flag later.
      if (tagOnly = (separator == -1))
      {
        /* no key pair, just header tag */
        tag = line.b();
      }
      else
      {
        tag = nsoftware.core.j2cs.ipe67d.a(line.a(0, separator).Trim());
        // If separator is not below d() - 1, the value becomes an empty string instead of
        // a(separator + 1).
        tagValue = nsoftware.core.j2cs.ipe67d.a(separator < (line.d() - 1) ? line.a(separator + 1).Trim() : "");

        // Remove any double quotes that are around the value
        int start = tagValue.f("\"") + 1;
        // start is one past what f gives for a quote, so a -1 result yields 0. end falls back to
        // d() when it is below start or negative.
        int end = tagValue.d("\"");
        if (end < start)
          end = tagValue.d();
        if (start < 0)
          start = 0;
        if (end < 0)
          end = tagValue.d();
        tagValue = nsoftware.core.j2cs.ipe67d.a(tagValue.a(start, end));
      }
    }

    /* true when the line holds only a tag and no value */
    internal bool IsTagOnly() {
      bool result; result = tagOnly;
      return result;
    }

    /* method equalsTag(String rh):bool */
    internal bool EqualsTag(nsoftware.core.j2cs.ipe67d name) {
      bool          result; result = tag.e(nsoftware.core.j2cs.ipe67d.a(name));
      return result;
    }

    /* property ValueAsString (String) */
    internal nsoftware.core.j2cs.ipe67d ValueAsString() {
      // Returns the same field as GetValueAsString. Both return null when the constructor returned
      // early.
      nsoftware.core.j2cs.ipe67d     result; result = tagValue;
      return result;
    }

    /* method getValueAsString():String */
    internal nsoftware.core.j2cs.ipe67d GetValueAsString() {
      nsoftware.core.j2cs.ipe67d     result; result = tagValue;
      return result;
    }

    /* method getValueAsBool():bool */
    internal bool GetValueAsBool() {
      bool               result;

      // The true checks run before the false checks. Any text matching neither set throws instead
      // of defaulting.
      if (tagValue.c("1") || tagValue.e("yes") || tagValue.e("true"))
      {
        result = true;
      }
      else if (tagValue.c("0") || tagValue.e("no") || tagValue.e("false"))
      {
        result = false;
      }
      else /* no conversion made */
      {
        throw new ipe67y(202, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Error parsing boolean value ["), tagValue), nsoftware.core.j2cs.ipe67d.a("]")));
      }

      return result;
    }

    /* method getValueAsInteger():int */
    internal int GetValueAsInteger() {
      nsoftware.core.j2cs.ipe67d     trimmed;

      trimmed = tagValue.b();

      try
      {
        // A 0x or 0X prefix sends trimmed.a(2) to ipe67b5.a. Any other text is parsed as Int64 and
        // cast to int.
        if (trimmed.g("0x") || trimmed.g("0X"))
          return (int)ipe67b5.a(trimmed.a(2));
        else
          return (int)Int64.Parse(nsoftware.core.j2cs.ipe67d.a(trimmed));
      }
      catch (Exception)
      {
        // Any exception from either path, including format or overflow errors from Int64.Parse,
        // becomes ipe67y code 202 quoting the trimmed text.
        throw new ipe67y(202, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Error parsing integer value ["), trimmed), nsoftware.core.j2cs.ipe67d.a("]")));
      }
    }

    /* method getValueAsLong():long */
    internal long GetValueAsLong() {
      try
      {
        return Int64.Parse(nsoftware.core.j2cs.ipe67d.a(tagValue.b()));
      }
      catch (Exception)
      {
        // Unlike the integer getter, the message quotes tagValue as stored, not the b() form that
        // was parsed.
        throw new ipe67y(202, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Error parsing long value ["), tagValue), nsoftware.core.j2cs.ipe67d.a("]")));
      }
    }
  }
}
