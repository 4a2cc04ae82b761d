/*
 * Round-trips a SerOwner graph through XmlSerializer. UnSaved fields must not be written, and list
 * items must come back through the ListAddMethod. Shared and self references must load as the same
 * objects, and a get-only property is filled in place.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public enum StepKind { Plain, Special }

	public class SerStep
	{
		public SerOwner Owner;
		public StepKind Kind;
		public ArrayList Values = new ArrayList();
	}

	public class SerOwner
	{
		private ArrayList _steps = new ArrayList();
		/// <summary>
		/// This field is not saved, so after loading it counts only the AddStep calls made while
		/// loading.
		/// </summary>
		[NonSerialized] public int AddCalls;
		public string Name;
		public Version Version;
		public SerStep Favourite;
		[UnSaved] public string Secret;

		/// <summary>
		/// Loading adds each step through AddStep rather than through the get-only list, and
		/// AddStep also points the step's Owner back at this object.
		/// </summary>
		[ListAddMethod("AddStep")]
		public ArrayList Steps
		{
			get { return _steps; }
		}

		// Get-only: the loaded step is the one the getter creates, filled with the saved content.
		private SerStep _first;
		public SerStep First
		{
			get { if (_first == null) _first = new SerStep { Owner = this }; return _first; }
		}

		public void AddStep(SerStep s)
		{
			_steps.Add(s);
			s.Owner = this;
			AddCalls++;
		}
	}

	public class XmlSerializerTests
	{
		[Fact]
		public void ObjectGraphRoundTrips()
		{
			SerOwner o = new SerOwner();
			o.Name = "job <1>";
			o.Version = new Version(1, 2, 3, 4);
			o.Secret = "do not store";
			SerStep a = new SerStep(), b = new SerStep();
			b.Kind = StepKind.Special;
			b.Values.Add(5);
			b.Values.Add("5");
			o.AddStep(a);
			o.AddStep(b);
			o.Favourite = b;
			// The step holds itself among its own values; after loading, that value must still be
			// the same instance.
			o.First.Values.Add(o.First);

			MemoryStream ms = new MemoryStream();
			new XmlSerializer().Serialize(ms, o);
			Assert.DoesNotContain("do not store", Encoding.UTF8.GetString(ms.ToArray()));
			ms.Seek(0, SeekOrigin.Begin);
			SerOwner c = (SerOwner) new XmlSerializer().Deserialize(ms);

			Assert.Equal("job <1>", c.Name);
			Assert.Equal(new Version(1, 2, 3, 4), c.Version);
			Assert.Null(c.Secret);
			Assert.Equal(2, c.AddCalls);
			Assert.Equal(2, c.Steps.Count);
			// Favourite and Steps[1] were one object before saving, so they must load as one.
			Assert.Same(c.Steps[1], c.Favourite);
			Assert.Same(c, c.Favourite.Owner);
			Assert.Equal(StepKind.Special, c.Favourite.Kind);
			Assert.Equal(new object[] { 5, "5" }, c.Favourite.Values.ToArray());
			Assert.Same(c.First, c.First.Values[0]);
		}
	}
}
