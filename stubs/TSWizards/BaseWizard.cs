// Stand-in for the TSWizards wizard library (BaseWizard): a plain WinForms wizard frame with a header,
// a step panel and Back/Next/Cancel buttons. Written from the callers in 007, 009 and 010.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards {
	/// <summary>
	/// The wizard frame. Steps are added by name; the first one added is shown first. Next raises the
	/// step's ValidateStep and then goes to its NextStep; Back goes to its PreviousStep. A NextStep of
	/// "FINISHED" closes the wizard with DialogResult.OK.
	/// </summary>
	public class BaseWizard : Form {
		private const string Finished = "FINISHED";

		protected Panel wizardTop;
		protected Button cancel;
		protected Button back;
		protected Button next;
		protected Panel panelStep;

		private Label lblTitle;
		private Label lblDescription;
		private PictureBox picLogo;
		private WizardStepDictionary _steps = new WizardStepDictionary();
		private string _firstStep;
		private BaseStep _current;

		public BaseWizard() {
			wizardTop = new Panel();
			lblTitle = new Label();
			lblDescription = new Label();
			picLogo = new PictureBox();
			panelStep = new Panel();
			cancel = new Button();
			back = new Button();
			next = new Button();
			SuspendLayout();

			wizardTop.BackColor = SystemColors.Window;
			wizardTop.Location = new Point(0, 0);
			wizardTop.Size = new Size(488, 64);
			wizardTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblTitle.Font = new Font(Font, FontStyle.Bold);
			lblTitle.Location = new Point(12, 8);
			lblTitle.Size = new Size(400, 18);
			lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblDescription.Location = new Point(24, 28);
			lblDescription.Size = new Size(388, 32);
			lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			picLogo.Location = new Point(424, 4);
			picLogo.Size = new Size(56, 56);
			picLogo.SizeMode = PictureBoxSizeMode.Zoom;
			picLogo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			wizardTop.Controls.AddRange(new Control[] { lblTitle, lblDescription, picLogo });

			panelStep.Location = new Point(0, 66);
			panelStep.Size = new Size(488, 249);
			panelStep.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			cancel.Text = "Cancel";
			cancel.Location = new Point(8, 324);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cancel.Click += new EventHandler(cancel_Click);
			back.Text = "< Back";
			back.Location = new Point(320, 324);
			back.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			back.Click += new EventHandler(back_Click);
			next.Text = "Next >";
			next.Location = new Point(404, 324);
			next.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			next.Click += new EventHandler(next_Click);

			ClientSize = new Size(488, 355);
			Controls.AddRange(new Control[] { wizardTop, panelStep, cancel, back, next });
			AcceptButton = next;
			CancelButton = cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
		}

		[Browsable(false)]
		public WizardStepDictionary Steps {
			get { return _steps; }
		}

		public void AddStep(string name, BaseStep step) {
			_steps.Add(name, step);
			step.Wizard = this;
			if (_firstStep == null) _firstStep = name;
		}

		public BaseStep GetStep(string name) {
			return _steps[name];
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if (_current == null && _firstStep != null) MoveTo(_firstStep);
		}

		private void MoveTo(string name) {
			BaseStep step = name == null ? null : GetStep(name);
			if (step == null) throw new InvalidOperationException("The wizard has no step named '" + name + "'.");
			panelStep.SuspendLayout();
			panelStep.Controls.Clear();
			step.Dock = DockStyle.Fill;
			panelStep.Controls.Add(step);
			panelStep.ResumeLayout();
			_current = step;
			step.RaiseShowStep(new ShowStepEventArgs());

			BaseInteriorStep interior = step as BaseInteriorStep;
			BaseExteriorStep exterior = step as BaseExteriorStep;
			lblTitle.Text = step.StepTitle;
			lblDescription.Text = step.StepDescription;
			picLogo.Image = interior != null ? interior.Logo : null;
			bool finished = exterior != null && exterior.IsFinished;
			back.Enabled = !finished && step.PreviousStep != null && step.PreviousStep.Length > 0;
			cancel.Enabled = !finished;
			next.Text = step.NextStep == Finished ? "Finish" : "Next >";
			step.Focus();
		}

		private void next_Click(object sender, EventArgs e) {
			if (_current == null) return;
			CancelEventArgs ce = new CancelEventArgs();
			_current.RaiseValidateStep(ce);
			if (ce.Cancel) return;
			// NextStep is read after validation: the handlers may redirect the wizard by setting it.
			if (_current.NextStep == Finished) {
				DialogResult = DialogResult.OK;
				Close();
			} else {
				MoveTo(_current.NextStep);
			}
		}

		private void back_Click(object sender, EventArgs e) {
			if (_current != null) MoveTo(_current.PreviousStep);
		}

		private void cancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	/// <summary>
	/// The wizard's steps by name; enumerates as DictionaryEntry (Key = name, Value = step).
	/// </summary>
	public class WizardStepDictionary : DictionaryBase {
		public BaseStep this[string name] {
			get { return (BaseStep)Dictionary[name]; }
		}

		public void Add(string name, BaseStep step) {
			Dictionary.Add(name, step);
		}
	}
}
