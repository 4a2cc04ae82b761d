/*
 * Drives a visual editor for one job definition: the job and its workflow components are drawn as
 * FlowChartX boxes, with their input and output docking descriptors as small row boxes, and
 * pointers between them as arrows. Every chart object's Tag holds its model object (Job,
 * WorkflowBox, WorkflowDockingDescriptor or WorkflowPointer), so FindBox and FindArrow map model
 * to chart and the event handlers map chart back to model. Assigning CurJobDef sets CurJob, which
 * clears and rebuilds the whole chart; later user edits update the model directly and call
 * SetChanged. The job's OnChanged event copies job fields into the JobDef inside a write
 * transaction, and SaveChanges also persists the job. The navbar is filled with plugin component
 * types at load, and dragging one onto the chart creates a new component.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using ixneVio.ClassLib;
using ixneVio.GuiApi;
using MindFusion.FlowChartX;

using DevExpress.XtraNavBar;

using System.Reflection;
using System.Resources;

using Quavito.Eva.Gui;
using Quavito.Eva.Core;

using ixneVio.BaseLib;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Drawing.Text;

namespace ixneVio.GuiControls {
	/// <summary>
	/// Visual editor for job definitions.
	/// </summary>
	public partial class JobViewDefinerControl : ixneVio.GuiApi.ViewControl {
		public JobViewDefinerControl() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The environment is built with no argument and then initialized from the view's
			// application; JobChanged later hands it to every job shown.
			_processEnvironment = new ProcessEnvironment(null);
			_processEnvironment.Initialize(view.Application as ixneVio.Data.Application);
		}

		/// <summary>
		/// Layout sizes in chart units (the chart measures in millimetres): caption strip height,
		/// height of one docking row, and width of a row's text area.
		/// </summary>
		private static float boxCaptionHeight = 6;
		private static float boxRowHeight = 5;
		private static float boxDescLen = 24;

		public JobDef CurJobDef {
			get {
				return _CurJobDef;
			}

			// Resets the changed flag for the newly assigned definition; if the definition has no
			// job yet, one is built from its name, description, version and owner name, and the
			// flag is set again so that job gets saved.
			set {
				_CurJobDef = value;
				_jobDefIsChanged = false;
				if (_CurJobDef.Job == null) {
					Job jb = new Job(_CurJobDef.Name);
					jb.Description = _CurJobDef.Description;
					jb.Version = _CurJobDef.Version;
					if (_CurJobDef.Owner != null) {
						jb.Author = _CurJobDef.Owner.Name;
					}
					_CurJobDef.Job = jb;
					_jobDefIsChanged = true;
				}

				CurJob = _CurJobDef.Job as Job;
			}
		}

		public Job CurJob {
			get {
				return _CurJob;
			}

			// Detaches the handler from the old job before replacing it, and attaches to the new
			// job only after JobChanged has rebuilt the chart.
			set {
				UnregisterCallbacks(_CurJob);
				_CurJob = value;
				JobChanged();
				RegisterCallbacks(_CurJob);
			}
		}

		private void RegisterCallbacks(Job j) {
			if (j == null) return;
			j.OnChanged += new EventHandler(_CurJob_OnChanged);
		}

		private void UnregisterCallbacks(Job j) {
			if (j == null) return;
			// Removal with a fresh delegate works because delegates to the same method on the same
			// instance compare equal.
			j.OnChanged -= new EventHandler(_CurJob_OnChanged);
		}

		private void JobChanged() {
			// Stays true while the chart is cleared and rebuilt, so the BoxDeleted and
			// ArrowDeleted events fired by ClearAll do not mark the job as changed.
			_JobChanging = true;
			// A null job skips this setup, and the chart is left disabled further down.
			if (_CurJob != null) {
				_CurJob.Environment = _processEnvironment;
				_CurJob.JobDef = _CurJobDef;

				// Restores each item's back reference to its owning job.
				foreach (WorkflowBox wfb in _CurJob.Items) wfb.Job = _CurJob;
			}

			string title = "ixneVio JobDefiner";
			fc.ClearAll();
			fc.Enabled = false;
			if (_CurJob != null) {
				fc.Enabled = true;
				title = _CurJob.Name + " - " + title;
				UpdateChartView();
				fc.ActiveObject = fc.FindBox(_CurJob);
				pg.SelectedObject = _CurJob;
			}
			this.Text = title;
			_JobChanging = false;
		}

		private void UpdateChartView() {
			// All boxes are created before any arrow, because arrows are attached by finding the
			// docking row boxes whose Tag is a pointer's source or destination descriptor.
			CreateChartBox(_CurJob);
			UpdateChartObject(_CurJob);
			foreach (WorkflowBox wfb in _CurJob.Items) {
				CreateChartBox(wfb);
				UpdateChartObject(wfb);
			}
			_CreateOutPointers(CurJob);
			foreach (WorkflowBox wfb in _CurJob.Items) _CreateOutPointers(wfb);
		}

		private void _CreateOutPointers(WorkflowBox e) {
			Box src, dst;
			Arrow a;
			foreach (WorkflowPointer wfp in e.OutPointers) {
				src = fc.FindBox(wfp.SourceDescriptor);
				dst = fc.FindBox(wfp.DestinationDescriptor);
				// A pointer whose arrow cannot be created is left out of the chart, while the
				// model still keeps it.
				try {
					a = fc.CreateArrow(src, dst);
					a.Tag = wfp;
					UpdateChartObject(wfp);
				} catch {
				}
			}
		}

		private void SetBoxBrush(Box b, Color c) {
			// Paints the caption strip as a vertical gradient and the body as a flat colour. With
			// caption height 5 and box height 26 the stops are 0, 0.19, 0.19 and 1: colour c fades
			// to black at 0.19, then jumps back to c down to the bottom.
			LinearGradientBrush b_brush = new LinearGradientBrush(Color.LightBlue, Color.LightBlue, 90F);
			float cap_h = fc.TableCaptionHeight;
			float h = b.BoundingRect.Height;

			Color[] cs = { c, Color.Black, c, c };
			float[] ps = { 0f, cap_h / h, cap_h / h, 1f };
			
			System.Drawing.Drawing2D.ColorBlend cb = new System.Drawing.Drawing2D.ColorBlend(4);
			cb.Colors = cs;
			cb.Positions= ps;

			b_brush.InterpolationColor = cb;
			b.Brush = b_brush;
		}

		/// <summary>
		/// Builds one docking row box inside b_owner. Inputs sit at the left edge and outputs at
		/// the right, each row boxDescLen+boxRowHeight = 29 wide. For an owner at (10,20) that is
		/// 58 wide, row 1 lies at y = 20+6+5 = 31, with input x = 11 and output x = 10+58-29-1 =
		/// 38.
		/// </summary>
		private Box CreateChartDockingBox(Box b_owner, string name, bool in_ptr, int row) {
			float x, y, w;

			Box b;

			x = b_owner.BoundingRect.X + 1F;
			y = b_owner.BoundingRect.Y;
			w = boxDescLen + boxRowHeight;

			y += boxCaptionHeight + row * (boxRowHeight);
			if (!in_ptr) {
				x = b_owner.BoundingRect.Right - w - 1F;
			}

			b = fc.CreateBox(x, y, w, boxRowHeight);
			b.Text = name;
			b.Transparent = true;
			// A zero handle mask leaves the row box with no manipulation handles; it moves only
			// with its owner through the group.
			b.MnpHandlesMask = 0L;
			b.SelStyle = ESelStyle.ssNone;
			b.Style = EBoxStyle.bsRectangle;
			b.ToolTip = name;

			// Rows are attached to the owner's subordinate group, which is created on the first
			// row. fc_BoxActivated, ValidateArrow and fc_ArrowCreated use that group to reach the
			// owner.
			Group g = b_owner.SubordinateGroup;
			if (g == null) {
				g = fc.CreateGroup(b_owner);
			}

			if (in_ptr) {
				b.PicturePos = EImagePos.ipTopLeft;
				b.Picture = (Bitmap)imlWorkflow.Images[2];
				b.IncmAnchor = EArrowAnchor.aaLeft;
				b.OutgAnchor = EArrowAnchor.aaNone;
				// One anchor at 7% width and 50% height that accepts incoming arrows only;
				// ValidateArrow relies on the matching IncmAnchor/OutgAnchor settings.
				b.AnchorPattern = new AnchorPattern(new AnchorPoint[]{new AnchorPoint(7, 50, true, false)});
				b.FitSizeToPicture();
				b.Resize(w, b.BoundingRect.Height);
				g.AttachToCorner(b, 0);
			} else {
				b.TextFormat.Trimming = StringTrimming.EllipsisCharacter;
				b.PicturePos = EImagePos.ipTopRight;
				b.Picture = (Bitmap)imlWorkflow.Images[3];
				b.IncmAnchor = EArrowAnchor.aaNone;
				b.OutgAnchor = EArrowAnchor.aaLeft;
				// Output rows get a single outgoing-only anchor near their right edge.
				b.AnchorPattern = new AnchorPattern(new AnchorPoint[] { new AnchorPoint(93, 50, false, true) });
				b.FitSizeToPicture();
				b.Resize(w, b.BoundingRect.Height);
				g.AttachToCorner(b, 2);
			}

			return b;
		}

		private Box CreateChartBox(WorkflowBox wfb) {
			fc.ShowToolTips = true;
			// The box Tag is the WorkflowBox itself, which UpdateChartObject and the delete
			// handlers later look up.
			Box b = fc.CreateBox(wfb.BoundingRect.X, wfb.BoundingRect.Y, wfb.BoundingRect.Width, wfb.BoundingRect.Height);
			b.Tag = wfb;
			b.TextColor = Color.White;
			b.TextFormat.LineAlignment = StringAlignment.Near;
			b.TextFormat.Alignment = StringAlignment.Center;
			b.SelStyle = ESelStyle.ssGrips;
			b.PicturePos = EImagePos.ipTopLeft;
			b.Text = wfb.Name;

			b.Font = new Font(b.Font, FontStyle.Bold);

			b.IncmAnchor = EArrowAnchor.aaNone;
			b.OutgAnchor = EArrowAnchor.aaNone;

			// Only bit 8 of the handle mask is set, compared with no handles at all on the docking
			// rows.
			b.MnpHandlesMask = 256L;

			Job jb;
			if (wfb is Job) {
				jb = (Job)wfb;
				// A zero width marks a job with no stored layout; it gets a default 48 x 27 box
				// (2*24 wide, 6+4*5+1 high), and the size is written back to the job.
				if (jb.BoundingRect.Width == 0F) {
					jb.BoundingRect = new RectangleF(jb.BoundingRect.Location, new SizeF(2F * boxDescLen, boxCaptionHeight + 4F * boxRowHeight + 1F));
				}
				b.BoundingRect = jb.BoundingRect;
				SetBoxBrush(b, Color.LightSkyBlue);
				b.Picture = (Bitmap)imlWorkflow.Images[0];
				b.AnchorPattern = new AnchorPattern(new AnchorPoint[] { new AnchorPoint(50,100,false,true)});

				// add the Run procedure if it exists
				ixneVio.ClassLib.WorkflowDockingDescriptor[] wfdd = jb.OutDockingDefs;
				// Only the first output descriptor is checked; if it is a RunHandler it becomes a
				// port centred on the box's bottom edge, half outside it, tagged with that
				// descriptor.
				if (wfdd.Length > 0 && (wfdd[0].DelegateType == typeof(RunHandler))) {
					Box box_out_run = CreateChartDockingBox(b, "", false, 0);
					box_out_run.FitSizeToPicture();
					box_out_run.Picture = (Bitmap)imlWorkflow.Images[7];
					box_out_run.BoundingRect = new RectangleF(b.BoundingRect.X + b.BoundingRect.Width / 2F - box_out_run.BoundingRect.Width / 2F, b.BoundingRect.Bottom - box_out_run.BoundingRect.Height / 2F, box_out_run.BoundingRect.Width, box_out_run.BoundingRect.Height);
					box_out_run.AnchorPattern = new AnchorPattern(new AnchorPoint[] { new AnchorPoint(50, 50, false, true) });
					box_out_run.Tag = wfdd[0];
				}
			} else {
				ixneVio.ClassLib.WorkflowDockingDescriptor[] i_wfdds = wfb.InDockingDefs;
				ixneVio.ClassLib.WorkflowDockingDescriptor[] o_wfdds = wfb.OutDockingDefs;
				// The box needs as many rows as the longer descriptor list, at least one. With 2
				// inputs and 3 outputs the default size is 58 x (6+3*5+1) = 58 x 22.
				int row_count = Math.Max(1, Math.Max(i_wfdds.Length, o_wfdds.Length));

				if (wfb.BoundingRect.Width == 0F) {
					wfb.BoundingRect = new RectangleF(wfb.BoundingRect.Location, new SizeF(2F * boxDescLen + 2F * boxRowHeight, boxCaptionHeight + row_count * (boxRowHeight) + 1F));
				}
				b.BoundingRect = wfb.BoundingRect;
				// Grows the document extents if the component's stored rectangle reaches past
				// them.
				AutoFit(b.BoundingRect);
				SetBoxBrush(b, Color.LightBlue);

                Image img = WorkflowImageAttribute.GetImage(wfb.GetType());
                if (img != null)
                {
                    b.Picture = (Bitmap)img;
                }
                else
                {
				    b.Picture = (Bitmap)imlWorkflow.Images[0];
                } 

				// in row count
				int rc = 0;
                for (int i = 0; i < i_wfdds.Length; i++)
                {
					Box b_i_wfdd = CreateChartDockingBox(b, i_wfdds[i].Name, true, rc);
					b_i_wfdd.Tag = i_wfdds[i];
					rc ++;
					if (i_wfdds[i].DelegateType == typeof(RunHandler)) {
						b_i_wfdd.Text = "";
						b_i_wfdd.Picture = (Bitmap)imlWorkflow.Images[6];
						b_i_wfdd.FitSizeToPicture();
						b_i_wfdd.Move(b.BoundingRect.X + b.BoundingRect.Width/2F - b_i_wfdd.BoundingRect.Width/2F, b.BoundingRect.Top - b_i_wfdd.BoundingRect.Height/2F);
						b_i_wfdd.AnchorPattern = new AnchorPattern(new AnchorPoint[] { new AnchorPoint(50, 50, true, false) });
						rc --;
					}
				}
                // out row count
				rc = 0;
                for (int i = 0; i < o_wfdds.Length; i++)
                {
					Box b_o_wfdd = CreateChartDockingBox(b, o_wfdds[i].Name, false, rc);
					b_o_wfdd.Tag = o_wfdds[i];
					rc ++;
					if (o_wfdds[i].DelegateType == typeof(RunHandler)) {
						b_o_wfdd.Text = "";
						b_o_wfdd.Picture = (Bitmap)imlWorkflow.Images[7];
						b_o_wfdd.FitSizeToPicture();
						b_o_wfdd.Move(b.BoundingRect.X+b.BoundingRect.Width/2F - b_o_wfdd.BoundingRect.Width/2F, b.BoundingRect.Bottom - b_o_wfdd.BoundingRect.Height/2F);
						b_o_wfdd.AnchorPattern = new AnchorPattern(new AnchorPoint[] { new AnchorPoint(50, 50, false, true) });
						rc --;
					}
				}
			}

			return b;
		}

		//jo may be a Job, a WorkflowBox or a WorkflowPointer
		private void UpdateChartObject(object jo) {
			// Only one of the two lookups finds something, depending on whether jo is a box model
			// or a pointer.
			Box b = fc.FindBox(jo);
			Arrow arr = fc.FindArrow(jo);

			if (jo is Job) {
				Job jb = (Job)jo;
				b.Text = jb.Name + "\n\n";
				b.Text = b.Text + "Description:  " + jb.Description + "\n\n";
				b.Text = b.Text + "Author:  " + jb.Author + "\n";
				b.Text = b.Text + "Created On:  " + jb.DateCreated.ToShortDateString() + "\n";
				b.Text = b.Text + "Version:  " + jb.Version;

				// The brush is rebuilt only when the rectangle changes, because its colour stops
				// depend on the box height.
				if (b.BoundingRect != jb.BoundingRect) {
					b.BoundingRect = jb.BoundingRect;
					SetBoxBrush(b, Color.LightSkyBlue);
				}
			} else if (jo is WorkflowBox) {
				WorkflowBox wfb = (WorkflowBox)jo;
				b.Text = wfb.Name;
				if (b.BoundingRect != wfb.BoundingRect) {
					b.BoundingRect = wfb.BoundingRect;
					SetBoxBrush(b, Color.LightBlue);
				}
			} else if (jo is WorkflowPointer) {
				WorkflowPointer wfp = (WorkflowPointer)jo;
				arr.ToolTip = wfp.Name;
				// Run pointers leave their port vertically; data pointers leave horizontally with
				// different end shapes.
				if (wfp.DelegateType == typeof(RunHandler)) {
					arr.PrpStartOrientation = EPrpStartOrientation.soVertical;
				} else {
					arr.PrpStartOrientation = EPrpStartOrientation.soHorizontal;
					arr.ArrowBase = EArrowHead.ahTriangle;
					arr.ArrowHead = EArrowHead.ahOpenCircle;
				}
			}
		}

		//Handle Chart Objects
		private void fc_BoxActivated(object sender, BoxEventArgs e) {
			// Row boxes belong to their owner's group, so clicking a row puts the owning component
			// in the property grid; a main box has no master group and shows its own Tag.
			if (fc.ActiveObject.MasterGroup != null && fc.ActiveObject.MasterGroup.MainObject != null) {
				pg.SelectedObject = fc.ActiveObject.MasterGroup.MainObject.Tag;
			} else {
				pg.SelectedObject = fc.ActiveObject.Tag;
			}
		}
		private void fc_BoxDeactivated(object sender, BoxEventArgs e) {
		}
		private void fc_BoxDeleted(object sender, BoxEventArgs e) {
			if (_JobChanging) return;
			SetChanged();
		}

		private void pg_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e) {
			// A Job is a WorkflowBox as well, so editing job properties also refreshes the job box
			// text.
			if (pg.SelectedObject is WorkflowBox) {
				UpdateChartObject(pg.SelectedObject);
				SetChanged();
			}
		}
		private void fc_ArrowCreated(object sender, ArrowEventArgs e) {
			// By this point fc_ArrowCreating has confirmed the arrow and put a new WorkflowPointer
			// in its Tag; the pointer is added to the component that owns the source row.
			WorkflowBox wfb = e.arrow.Origin.MasterGroup.MainObject.Tag as WorkflowBox;
			if (wfb == null) throw new Exception("Origins GroupMaster's Tag is not a WorkflowBox!!");
			wfb.AddOutPointer(e.arrow.Tag as WorkflowPointer);
			UpdateChartObject(e.arrow.Tag);
			SetChanged();
		}

		private bool ValidateArrow(Box bsrc, Box bdst) {
			// Rejects missing ends, self links, a source with no outgoing anchor or a target with
			// no incoming anchor, ends outside a group, and links between two rows of the same
			// component.
			if ((bsrc == null) || (bdst == null) || (bsrc == bdst)) {
				return false;
			}
			if (bsrc.OutgAnchor == EArrowAnchor.aaNone || (bdst.IncmAnchor == EArrowAnchor.aaNone)) {
				return false;
			}
			if ((bsrc.MasterGroup == null) || (bdst.MasterGroup == null) || (bsrc.MasterGroup == bdst.MasterGroup)) {
				return false;
			}
			return true;
		}

		private bool ValidateDockingDescriptors(WorkflowDockingDescriptor wddsrc, Box bsrc, WorkflowDockingDescriptor wdddst, Box bdst, ref string msg) {
			if (wddsrc == null || wdddst == null) {
				msg = "Invalid Operation";
				return false;
			}

			if (wddsrc.DelegateType != wdddst.DelegateType) {
				msg = "Methods have different calling signatures";
				return false;
			}

			// A Single descriptor allows one arrow: the source row may have no outgoing arrow yet,
			// and the target row no incoming one.
			if (wddsrc.DockingDef == WorkflowDockingDef.Single) {
				if (bsrc.OutgoingArrows.Count > 0) {
					msg = "Source Event can only be connected once";
					return false;
				}
			}

			if (wdddst.DockingDef == WorkflowDockingDef.Single) {
				if (bdst.IncomingArrows.Count > 0) {
					msg = "Target Method can only be connected once";
					return false;
				}
			}
			return true;
		}

		private void fc_ArrowCreating(object sender, AttachConfirmArgs e) {
			Box b_src = e.arrow.Origin as Box;
			Box b_dst = e.obj as Box;

			// Geometric rejections are silent; descriptor mismatches are reported in a message
			// box.
			if (! ValidateArrow(b_src, b_dst)) {
				e.confirmed = false;
				return;
			}

			ixneVio.ClassLib.WorkflowDockingDescriptor wddsrc = b_src.Tag as ixneVio.ClassLib.WorkflowDockingDescriptor;
			ixneVio.ClassLib.WorkflowDockingDescriptor wdddst = b_dst.Tag as ixneVio.ClassLib.WorkflowDockingDescriptor;

			string msg = string.Empty;
			if (!ValidateDockingDescriptors(wddsrc, b_src, wdddst, b_dst, ref msg)) {
				MessageBox.Show(msg);
				e.confirmed = false;
				return;
			}

			// The pointer is named after the source descriptor and travels to fc_ArrowCreated
			// through the arrow's Tag.
			WorkflowPointer wfp = new WorkflowPointer(wddsrc.Name, wddsrc, wdddst);
			e.arrow.Tag = wfp;

			e.confirmed = true;

			SetChanged();
		}

		private void fc_ArrowDeleted(object sender, ArrowEventArgs e) {
			if (_JobChanging) return;
			SetChanged();
		}

		private void fc_ArrowActivated(object sender, ArrowEventArgs e) {
			pg.SelectedObject = fc.ActiveObject.Tag;
		}

		private void biPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			fc.PrintPreview();
		}

		private void biImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			if (ofdImport.ShowDialog(this) == DialogResult.OK) {
				// The imported job replaces CurJob and the chart is rebuilt; CurJobDef keeps its
				// old job until Change or SaveChanges writes CurJob into it.
				CurJob = (Job)LazySerializer.Deserialize(ofdImport.FileName);
				SetChanged();
			}
		}

		private void biExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// Suggested file name is name, space, version: a job "Nightly" at version 2 gives
			// "Nightly 2.ejob".
			sfdExport.FileName = CurJob.Name + " " + CurJob.Version + ".ejob";
			if (sfdExport.ShowDialog(this) == DialogResult.OK) {
				LazySerializer.Serialize(sfdExport.FileName, CurJob);
			}
		}

		private void biSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			SaveChanges();
		}
		
		private void biDeleteObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			if (fc.ActiveObject == null) return;

			Box b = fc.ActiveObject as Box;
			if (b!=null) {//Delete Box
				WorkflowBox wb = b.Tag as WorkflowBox;
				if (wb == null) return;

				// Always takes index 0 because RemoveOutPointer shrinks the list on each pass.
				while (wb.OutPointers.Count > 0) {
					WorkflowPointer wfp = wb.OutPointers[0];
					wb.RemoveOutPointer(wfp);
					Arrow wfa = fc.FindArrow(wfp);
					fc.DeleteObject(wfa);
				}

				// Incoming pointers are stored on their source components, so every other item is
				// scanned for pointers whose destination is the deleted one.
				foreach (WorkflowBox wb_src in _CurJob.Items) {
					if (wb_src != wb) {
						for (int k = 0; k < wb_src.OutPointers.Count; k++) {
							WorkflowPointer wfp = wb_src.OutPointers[k];
							if (wfp.DestinationBox == wb) {
								Arrow wfa = fc.FindArrow(wfp);
								wb_src.RemoveOutPointer(wfp);
								fc.DeleteObject(wfa);
								// Steps back so the element that moved into slot k after removal
								// is not skipped.
								k--;
							}
						}
					}
				}
				_CurJob.Items.Remove(wb);

				if (b.SubordinateGroup != null) {
					// Docking rows are deleted before the group and the main box.
					while (b.SubordinateGroup.AttachedObjects.Count > 0) {
						fc.DeleteObject(b.SubordinateGroup.AttachedObjects[0]);
					}
					fc.DestroyGroup(b.SubordinateGroup);
				}
				fc.DeleteObject(b);

				SetChanged();
			} else {//Delete Arrow
				Arrow arr = fc.ActiveObject as Arrow;
				if (arr != null) {
					WorkflowPointer wfp = arr.Tag as WorkflowPointer;
					if (wfp == null) return;

					wfp.SourceBox.RemoveOutPointer(wfp);
					fc.DeleteObject(arr);
					SetChanged();
				}
			}
        }

        #region Workflow Components NavBar Loading

        private class NavBarItemComparer : IComparer {
            /// <summary>
            /// Orders navbar links by ItemName using culture-sensitive String.Compare; equal or
            /// both-null values give 0 and a null sorts first.
            /// </summary>
            public int Compare(object x, object y) {
                if (object.Equals(x, y)) {
                    return 0;
                }
                if (x == null)
                    return -1;
                if (y == null)
                    return 1;
                return String.Compare(((NavBarItemLink)x).ItemName, ((NavBarItemLink)y).ItemName);
            }
        }

		private void JobDefinerControl_Load(object sender, EventArgs e) {
			// Job and JobStep are skipped from the palette; every other WorkflowBox type is listed
			// under its WorkflowCategory name, or "Common" without one.
			Type[] jtypes = PluginManager.GetTypes(typeof(ixneVio.ClassLib.WorkflowBox));
			foreach (Type cl in jtypes) {
				if (cl == typeof(ixneVio.ClassLib.Job) || cl == typeof(ixneVio.ClassLib.JobStep)) continue;

				string cname = "Common";
				Attribute[] category_attrs = (Attribute[])cl.GetCustomAttributes(typeof(ixneVio.ClassLib.WorkflowCategoryAttribute), false);
				if (category_attrs != null && category_attrs.Length > 0) {
					cname = ((ixneVio.ClassLib.WorkflowCategoryAttribute)category_attrs[0]).Name;
				}
                Image img = WorkflowImageAttribute.GetImage(cl);
				// A category group is created by the first type found in it, and takes that type's
				// image as the group icon.
				NavBarGroup ngc = nbc.Groups[cname];
				if (ngc == null) {
					ngc = new NavBarGroup();
					ngc.Name = cname;
					ngc.Caption = cname;
					if (img != null) {
						ngc.SmallImage = (Bitmap)img;
					} else {
						ngc.SmallImageIndex = 0;
					}
					nbc.Groups.Add(ngc);
				}

				NavBarItem ni = new NavBarItem();
				ni.Name = cl.Name;
				ni.Caption = cl.Name;
				// The Type in the Tag is what fc_DragDrop instantiates.
				ni.Tag = cl;
				if (img != null) {
					ni.SmallImage = (Bitmap)img;
				} else {
					ni.SmallImageIndex = 0;
				}
				ngc.ItemLinks.Add(ni);
			}

			// Links are sorted once all types are added, because plugin types arrive in no set
			// order.
			foreach (NavBarGroup ngc in nbc.Groups) {
				if (ngc.ItemLinks != null && ngc.ItemLinks.Count > 0) {
					ngc.ItemLinks.Sort(new NavBarItemComparer());
				}
			}
		}
		private void nbc_Click(object sender, EventArgs e) {
		}

		private void fc_DragOver(object sender, DragEventArgs e) {
			// Only drags of navbar item links are accepted, as copies.
			if (e.Data.GetData(typeof(NavBarItemLink)) != null) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void fc_DragDrop(object sender, DragEventArgs e) {
			NavBarItemLink nl = e.Data.GetData(typeof(NavBarItemLink)) as NavBarItemLink;
			if (nl == null) return;

			Point cp = this.fc.PointToClient(new Point(e.X, e.Y));
			PointF p = fc.ClientToDoc(new Point(cp.X, cp.Y));
			// Snaps the drop point down to the grid and offsets it by 2: with GridSize 4, x = 13.7
			// gives floor(3.425)*4+2 = 14.
			p.X = 2 + (float)Math.Floor(p.X / fc.GridSize) * fc.GridSize;
			p.Y = 2 + (float)Math.Floor(p.Y / fc.GridSize) * fc.GridSize;

			// Needs a parameterless constructor on the component type; the zero size makes
			// CreateChartBox choose a default size.
			WorkflowBox wb = Activator.CreateInstance(nl.Item.Tag as Type) as WorkflowBox;
			wb.BoundingRect = new RectangleF(p, new SizeF(0F, 0F));
			// Counts existing names that start with the new name: with items "Copy" and "Copy1" a
			// new "Copy" becomes "Copy2".
			int k = 0;
			foreach (WorkflowBox item_i in CurJob.Items) {
				if (item_i.Name.StartsWith(wb.Name)) k++;
			}
			if (k > 0) wb.Name = wb.Name + k.ToString();

			CreateChartBox(wb);
			UpdateChartObject(wb);
			CurJob.AddItem(wb);
			fc.ActiveObject = fc.FindBox(wb);
			pg.SelectedObject = wb;
			SetChanged();
        }
        #endregion Workflow Components NavBar Loading

        private void fc_TableActivated(object sender, TableEventArgs e) {
			pg.SelectedObject = e.table.Tag;
		}

        #region Auto Layout
        private void biAutoLayout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LayoutJob(CurJob);
            SetChanged();
        }

		private void LayoutJob(Job j) {
			// The job box goes to (2,2); steps start 8 units further right and 12 below the job
			// box.
			float x = 2F;
			float y = 2F;
			float hsp = 16F;
			float vsp = 10F + 2F;

			j.BoundingRect = new RectangleF(x, y, j.BoundingRect.Width, j.BoundingRect.Height);
			UpdateChartObject(j);

			x = x + (hsp/2F);
			y = y + j.BoundingRect.Height + vsp;

			// Cleared here because LayoutBox uses it as its current recursion path.
			_layoutVisited.Clear();
			JobStep js;
			// Steps are placed from the job's NextJob chain, each followed by its whole subtree,
			// and the next step starts below that subtree.
			for (js = j.NextJob; js != null; js = js.NextJob) {
				RectangleF rr = LayoutBox(js, x, y, hsp, vsp);
				AutoFit(rr);
				y += rr.Height + vsp;
			}

			PointF[] pp;
			foreach (Arrow a in fc.Arrows) {
				// Perpendicular arrows with three segments have 4 control points; both middle
				// points are moved to the midpoint. A horizontal arrow from (10,40) to (50,60)
				// gets points (30,40) and (30,60).
				if (a.ControlPoints.Count == 4) {
					pp = a.ControlPoints.getArray();
					if (a.PrpStartOrientation == EPrpStartOrientation.soVertical) {
						a.ControlPoints[1] = new PointF(pp[0].X, (pp[0].Y + pp[3].Y)/2F);
						a.ControlPoints[2] = new PointF(pp[3].X, (pp[0].Y + pp[3].Y)/2F);
					} else {
						a.ControlPoints[1] = new PointF((pp[0].X + pp[3].X)/2F, pp[0].Y);
						a.ControlPoints[2] = new PointF((pp[0].X + pp[3].X)/2F, pp[3].Y);
					}
					a.UpdateFromPoints();
				}
			}
		}
		
		/// <summary>
		/// Returns the union of this box's rect with all rects laid out beneath it, so the caller
		/// can stack the next sibling below the whole subtree. Run pointers are not followed,
		/// because those chains are laid out from NextJob, nor is a box already on the current
		/// path, so a loop of pointers ends there.
		/// </summary>
		private RectangleF LayoutBox(WorkflowBox b, float cur_x, float cur_y, float h_spacing, float v_spacing) {
			b.BoundingRect = new RectangleF(cur_x, cur_y, b.BoundingRect.Width, b.BoundingRect.Height);
			UpdateChartObject(b);
			_layoutVisited.Add(b);

			RectangleF me = b.BoundingRect;
			// Children go one column to the right; the first starts half a spacing lower and each
			// next one starts below the previous child's subtree.
			cur_x = cur_x + b.BoundingRect.Width + h_spacing;
			cur_y = cur_y + (v_spacing / 2F);
			foreach (WorkflowPointer o in b.OutPointers) {
				if (o.DelegateType != typeof(RunHandler) && !_layoutVisited.Contains(o.DestinationBox)) {
					RectangleF rr = LayoutBox(o.DestinationBox, cur_x, cur_y, h_spacing, v_spacing);
					cur_y = cur_y + rr.Height + v_spacing;
					me = RectangleF.Union(me, rr);
				}
			}
			_layoutVisited.Remove(b);
			return me;
		}
        #endregion Auto Layout

        private void fc_BoxModified(object sender, BoxMouseArgs e) {
			// Called after the user moves or resizes a box; only main boxes have a WorkflowBox
			// Tag, so only their rectangles are stored back to the model.
			AutoFit(e.box.BoundingRect);
			if (e.box.Tag is WorkflowBox) {
				WorkflowBox wb = (WorkflowBox)e.box.Tag;
				wb.BoundingRect = e.box.BoundingRect;
			}
			SetChanged();
		}

		private void AutoFit(RectangleF rfit) {
			// Extents only grow, to the right and downward, with one grid cell of margin: with
			// extents from (0,0) to 200 wide, a box ending at x = 210 and grid 4 sets the width to
			// 214.
			if (rfit.Right > fc.DocExtents.Right || rfit.Bottom > fc.DocExtents.Bottom) {
				//resize doc extents to eventually accomodate children
				RectangleF doc_ex = fc.DocExtents;
				doc_ex.Width = Math.Max(doc_ex.Right, rfit.Right + fc.GridSize);
				doc_ex.Height = Math.Max(doc_ex.Bottom, rfit.Bottom + fc.GridSize);
				fc.DocExtents = doc_ex;
				fc.Update();
			}
		}

		private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e) {
			JobDef new_jobdef = e.View.DataInstance as JobDef;
			// Pending changes of the old definition are saved before another definition takes its
			// place; assigning the same one again does not save.
			if (this.CurJobDef != null && CurJobDef != new_jobdef) {
				if (_jobDefIsChanged) {
					SaveChanges();
				}
			}
			this.CurJobDef = new_jobdef;
		}

		private void _CurJob_OnChanged(object sender, EventArgs e) {
			Change();
		}

		private void SetChanged() {
			// Once the definition is marked changed, further edits are not passed on to the job.
			if (_jobDefIsChanged) return;
			CurJob.SetChanged();
		}

		private void Change() {
			// Copies the job's name, version and description into the JobDef in one write
			// transaction and stamps LastModified; SaveChanges does the real save later.
			ixneVio.Data.Application app = _CurJobDef.Application;
			app.AutoBeginChangeSet();
			using (ITransaction t = app.WriteTransaction()) {
				_CurJobDef.Version = CurJob.Version;
				_CurJobDef.LastModified = DateTime.Now;
				_CurJobDef.Job = CurJob;
                _CurJobDef.Name = CurJob.Name;
				_CurJobDef.Description = CurJob.Description;
				t.Commit();
			}
			_jobDefIsChanged = true;
		}

        /// <summary>
        /// The host merges these bars into its own toolbar and status bar.
        /// </summary>
        public override DevExpress.XtraBars.Bar MergeToolBar {
			get {
				return ToolBar;
			}
		}

		public override DevExpress.XtraBars.Bar MergeStatusBar {
			get {
				return StatusBar;
			}
		}

		/// <summary>
		/// Hook for the host to flush this view's pending edits.
		/// </summary>
		public override void SaveAdditionalChanges() {
			if (_jobDefIsChanged) SaveChanges();
		}

		private void SaveChanges() {
			if (CurJobDef == null) return;
			// On failure the error is shown and _jobDefIsChanged stays true, so a later save
			// attempt runs again.
			try {
				CurJobDef.Application.AutoBeginChangeSet();
				using (ITransaction t = CurJobDef.Application.WriteTransaction()) {
					CurJobDef.Name = CurJob.Name;
					CurJobDef.Version = CurJob.Version;
					CurJobDef.Description = CurJob.Description;

					CurJobDef.Job = CurJob;
					CurJobDef.SaveJob();
					t.Commit();
				}
				_jobDefIsChanged = false;
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message, "Unable to save Job", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _biZoomIn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// ZoomFactor is a percentage starting at 100, so each click changes the zoom by 20
			// points.
			fc.ZoomFactor += 20;
		}

		private void _biZoomOut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			fc.ZoomFactor -= 20;
		}

		private ProcessEnvironment _processEnvironment = null;

		/// <summary>
		/// True once the job has changed and not been saved since; SetChanged skips its call while
		/// it is true.
		/// </summary>
		private bool _jobDefIsChanged = false;
		private JobDef _CurJobDef = null;
		private Job _CurJob = null;
		/// <summary>
		/// Set only inside JobChanged to mute the delete handlers during a rebuild.
		/// </summary>
		private bool _JobChanging = false;
		/// <summary>
		/// Boxes on the current LayoutBox recursion path; a box is added on entry and removed on
		/// exit.
		/// </summary>
		private ArrayList _layoutVisited = new ArrayList();
	}
}
