/*
 * Serves as the abstract base for a job's workflow steps: each subclass supplies Run, and NextJob
 * tracks the step that follows this one. The AddOutPointer and RemoveOutPointer overrides keep
 * NextJob in line with the out pointers, but only for pointers whose delegate type is RunHandler.
 */
using System;
using System.ComponentModel;

using ixneVio.BaseLib;
using ixneVio.ClassLib;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib
{
	#region Abstract Base class

	[Serializable]
	[WorkflowImage("Jobs.images.JobStep.png")]
	abstract public class JobStep : WorkflowBox
	{
		private JobStep _NextJob;

		[WorkflowMethod(typeof(RunHandler))]
		abstract public ActionState Run();

		public JobStep()
		{
			Name = GetType().Name;
		}

		public JobStep(Job j)
			: this()
		{
			this.Job = j;
		}

		[Browsable(false)]
		public string NextJobName
		{
			get
			{
				if (_NextJob != null)
				{
					return _NextJob.Name;
				}
				return string.Empty;
			}
		}

		[UnSaved]
		[Browsable(false)]
		public JobStep NextJob
		{
			get { return _NextJob; }
			set
			{
				_NextJob = value;
			}
		}

		[WorkflowEvent(WorkflowDockingDef.Single)]
		public event RunHandler NextStep;

		public override string DisplayText
		{
			get
			{
				return String.Format("{0}\n{1}\n{2}", GetType().Name, Name, Description);
			}
		}

		public override bool AddOutPointer(WorkflowPointer p)
		{
			base.AddOutPointer(p);
			// Only RunHandler pointers set NextJob, so adding a second one replaces the first as
			// the next step.
			if (p.DelegateType == typeof(RunHandler))
			{
				this.NextJob = (JobStep)p.DestinationBox;
			}
			return true;

		}

		public override bool RemoveOutPointer(WorkflowPointer p)
		{
			base.RemoveOutPointer(p);
			if (p.DelegateType == typeof(RunHandler))
			{
				this.NextJob = null;
			}
			return true;
		}
	}

	#endregion
}
