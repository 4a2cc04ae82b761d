// Stand-in for the TSWizards wizard library (steps): BaseStep, BaseInteriorStep, BaseExteriorStep and
// the ShowStep event. A step names the steps before and after it; BaseWizard moves between them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards {
	public delegate void ShowStepEventHandler(object sender, ShowStepEventArgs e);

	public class ShowStepEventArgs : EventArgs {
	}

	/// <summary>
	/// A page of the wizard. ShowStep is raised each time the page is shown, ValidateStep when the user
	/// presses Next (setting Cancel keeps the page).
	/// </summary>
	public class BaseStep : UserControl {
		private Label _description;
		private BaseWizard _wizard;
		private string _nextStep;
		private string _previousStep;
		private string _stepTitle;
		private string _stepDescription;

		public event CancelEventHandler ValidateStep;
		public event ShowStepEventHandler ShowStep;

		public BaseStep() {
			_description = new Label();
			_description.Location = new Point(0, 0);
			_description.Size = new Size(472, 32);
			_description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(_description);
			Size = new Size(472, 233);
		}

		public Label Description {
			get { return _description; }
		}

		[Browsable(false)]
		public BaseWizard Wizard {
			get { return _wizard; }
			set { _wizard = value; }
		}

		public string NextStep {
			get { return _nextStep; }
			set { _nextStep = value; }
		}

		public string PreviousStep {
			get { return _previousStep; }
			set { _previousStep = value; }
		}

		public string StepTitle {
			get { return _stepTitle; }
			set { _stepTitle = value; }
		}

		public string StepDescription {
			get { return _stepDescription; }
			set { _stepDescription = value; }
		}

		internal void RaiseShowStep(ShowStepEventArgs e) {
			if (ShowStep != null) ShowStep(this, e);
		}

		internal void RaiseValidateStep(CancelEventArgs e) {
			if (ValidateStep != null) ValidateStep(this, e);
		}
	}

	/// <summary>
	/// An inner page: the wizard header shows its Logo beside the title and description.
	/// </summary>
	public class BaseInteriorStep : BaseStep {
		private Image _logo;

		public Image Logo {
			get { return _logo; }
			set { _logo = value; }
		}
	}

	/// <summary>
	/// A welcome or closing page. When IsFinished is set the work is done: Back and Cancel are off.
	/// </summary>
	public class BaseExteriorStep : BaseStep {
		private bool _isFinished;

		public BaseExteriorStep() {
			BackColor = SystemColors.Window;
		}

		public bool IsFinished {
			get { return _isFinished; }
			set { _isFinished = value; }
		}
	}
}
