using System;
using System.Text;
using System.Collections;
namespace ixneVio.ClassLib.Maps
{
	/// <summary>   
	/// utility class for holding issues
    /// </summary>
	public class IssueHolder : CollectionBase
	{
		#region Private, internal auxiliaries
		private Issue _worstIssue;
		private int _numErrors;
		private Issue _worstIssueWithResolvObject;		
		#endregion

		#region Interface
		/// <summary>Gets the most severe issue (with most severe IssueLevel)</summary>
		/// <returns>The issue, or null if there are no issues</returns>
		public Issue WorstIssue
		{
			get 
			{
				return _worstIssue;
			}
		}

		/// <summary>
		/// Gets the most severe issue (with most severe IssueLevel) that has a resolvable object
		/// </summary>
		/// <returns>The issue, or null if there are no issues with a resolv object</returns>
		public Issue WorstIssueWithResolvObject
		{
			get
			{
				return _worstIssueWithResolvObject;
			}
		}

		/// <summary>
		/// Gets the number of issues with a severity level greater than or equal to Error
		/// </summary>
		/// <returns>The number of errors</returns>
		public int NumErrors
		{
			get
			{
				return _numErrors;
			}
		}

		/// <summary>
		/// Gets the resolution object of the worst resolvable issue
		/// If there are multiple issues of the same WorstIssue.Level, returns the issue first added
		/// </summary>
		/// <returns>An object, or null if there are no resolvable issues</returns>
		public object WorstResolvObject
		{
			get 
			{ 
				return WorstIssueWithResolvObject == null ? null : WorstIssueWithResolvObject.ResolvObject; 
			}			
		}

		/// <summary>
		/// Gets the worst level of any of the contained issues.
		/// </summary>
		/// <returns>The level. If there are no issues, returns IssueLevel.None</returns>
		public IssueLevel WorstLevel
		{
			get
			{
				return WorstIssue == null ? IssueLevel.None : WorstIssue.Level;
			}
		}

		/// <summary>
		/// The worst issues are only raised as issues are added; lowering them is left to Remove,
		/// which clears both and rescans.
		/// </summary>
		private void CheckSetWorstIssue(Issue i)
		{			
			if (_worstIssue == null)
			{
				_worstIssue = i;
			}
			else if (_worstIssue.Level < i.Level)
			{
				_worstIssue = i;
			}

			// Issues without a resolvable object still count toward WorstIssue but are never
			// candidates here.
			if (i.ResolvObject != null)
			{
				if (_worstIssueWithResolvObject == null)
				{
					_worstIssueWithResolvObject = i;
				}
				else if (_worstIssueWithResolvObject.Level < i.Level)
				{
					_worstIssueWithResolvObject = i;
				}
			}
		}

		/// <summary>
		/// Adds an issue to the holder
		/// </summary>
		public void Add(Issue issue)
		{
			CheckSetWorstIssue(issue);
			// The count covers Error and every level above it, which relies on IssueLevel values
			// rising with severity.
			if (issue.Level >= IssueLevel.Error)
			{
				_numErrors++;
			}

			this.InnerList.Add(issue);
		}

		/// <summary>
		/// Gets or sets the issue at the specified position
		/// </summary>
		public Issue this[int index]
		{
			get 
			{
				return (Issue) InnerList[index];
			}
			set 
			{
				// The setter bypasses the error count and the worst issue tracking, so replacing
				// an element leaves NumErrors and both worst issues unchanged.
				InnerList[index] = value;
			}
		}

		/// <summary>
		/// Removes the specified issue from the collection
		/// </summary>
		public void Remove(Issue ire)
		{
			this.InnerList.Remove(ire);
			// The issue's level is checked whether or not it was found in the list, so passing an
			// issue that was never added still lowers the count.
			if (ire.Level >= IssueLevel.Error)
			{
				_numErrors--;
			}

			// Both cached issues are cleared and rebuilt by a full scan, because the scan must be
			// able to pick a replacement for either one even when only one was removed.
			if (ire == WorstIssue || ire == WorstIssueWithResolvObject)
			{
				_worstIssue = null;
				_worstIssueWithResolvObject = null;

				// iterate to set new
				foreach (Issue i in this.InnerList)
				{
					CheckSetWorstIssue(i);
				}
			}
		}

		/// <summary>
		/// Inserts an issue at a specific position
		/// </summary>
		public void Insert(int pos, Issue issue)
		{			
			CheckSetWorstIssue(issue);
			if (issue.Level >= IssueLevel.Error)
			{
				_numErrors++;
			}

			InnerList.Insert(pos, issue);
		}
		
		/// <summary>
		/// Gets the position of a specified issue
		/// </summary>
		public int IndexOf(Issue ire)
		{
			return InnerList.IndexOf(ire);
		}

		/// <summary>
		/// Returns a string describing the issues in this collection.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			foreach (Issue i in this.InnerList)
			{
				s.Append(i.Level.ToString());
				s.Append(": ");
				s.Append(i.Message);
				if (i.ResolvObject != null)
				{
					s.Append(" [");
					s.Append(i.ResolvObject.ToString());
					s.Append("]");
				}
				// Each issue ends with a Windows line break, so a holder with no issues gives an
				// empty string.
				s.Append("\r\n");
			}
			return s.ToString();
		}
		#endregion

	}
}
