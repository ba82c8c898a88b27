/*
 * Shows a school's students in three sections picked with chk0–chk2: class lists with comments,
 * details and workload per student, the day's roll marking, and behaviour awards. Each section
 * builds its left-hand list the first time it is chosen, and keeps it until RefreshDataSet fetches
 * it again after a sync. Clicking a list row stores the picked student or roll in a field, and the
 * Populate methods draw the right-hand panels from that field. Section, sub-section and filter
 * buttons act as radio groups. Their handlers set _isSwitching or _isSubSwitching while unchecking
 * the other buttons, so the CheckedChanged events this raises return at once. HideSection must run
 * before _activeSection changes, and ShowPanel after it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Popups;

namespace Lanvoza.WinForms.Fragments
	{
	// ========================
	// == fragStudents class ==
	// ========================
	public class fragStudents : fragmentMaster
		{
		/// <summary>
		/// The three left-hand lists, in the same order as _sections, so position 0 is Classes, 1
		/// is roll marking and 2 is behaviour.
		/// </summary>
		private miList[] _listView;
		/// <summary>
		/// The five right-hand panels. Positions 0 to 2 are the Classes sub-sections (comments,
		/// details, workload), 3 is roll marking and 4 is behaviour; chk_SubSectionChanged indexes
		/// this array with a sub-section index or with 3 or 4.
		/// </summary>
		private Panel[] _panels;
		/// <summary>
		/// Index of the behaviour filter button that is down. LoadBehaviourFilterList reads 0 as my
		/// classes, 1 as year levels and any other value as the whole school.
		/// </summary>
		private int _activeFilter;
		/// <summary>
		/// Section (group) of lvu0 whose student was last clicked. It is -1 after lvu0 is rebuilt,
		/// so a header click cannot match a group from the old list.
		/// </summary>
		private int _activeClass;
		/// <summary>
		/// Whether the homework header of lvuWorkload is open. WorkloadHeader_clicked flips it and
		/// PopulateWorkload applies it, so the state survives rebuilding the list for another
		/// student.
		/// </summary>
		private bool _isHomeworkExpanded;
		/// <summary>
		/// Same as _isHomeworkExpanded, for the assignments header (section 1 of lvuWorkload).
		/// </summary>
		private bool _isAssignmentsExpanded;
		/// <summary>
		/// Day whose classes and rolls are listed. Within this class only the constructor sets it,
		/// to today.
		/// </summary>
		private DateTime _rollDate;
		/// <summary>
		/// Classes sub-section on show (0 comments, 1 details, 2 workload). It changes only while
		/// Classes is the active section, so it is still valid when the user returns to Classes.
		/// </summary>
		private int _activeSubSection;
		/// <summary>
		/// Set while chk_SubSectionChanged unchecks the other sub-section buttons; their
		/// CheckedChanged calls see it and return.
		/// </summary>
		private bool _isSubSwitching;
		private miSwitchButton[] _sections;
		/// <summary>
		/// Index of the section on show, or -1 before any section has been chosen.
		/// </summary>
		private int _activeSection;
		/// <summary>
		/// Set while section or filter buttons are being checked or unchecked from code, so
		/// chk_SectionChanged and chk_FilterChanged ignore the events they raise themselves.
		/// </summary>
		private bool _isSwitching;
		private miSwitchButton[] _subSections;
		private miSwitchButton[] _filterButtons;
		/// <summary>
		/// Class groups for the Classes section. Null until that section is first opened;
		/// chk_SectionChanged and RefreshDataSet both treat null as "not fetched yet".
		/// </summary>
		private List<GroupStudents> _listClasses;
		/// <summary>
		/// The three behaviour lists are fetched together, so a null _listMyClasses stands for all
		/// three not being fetched.
		/// </summary>
		private List<GroupStudents> _listMyClasses;
		private List<GroupStudents> _listYearLevels;
		private List<GroupStudents> _listWholeSchool;
		/// <summary>
		/// The day's classes for roll marking. For each item, IsSelected means a roll has been
		/// saved and Key holds that roll's ID; ID identifies the class for a new roll.
		/// </summary>
		private List<ListItem> _listRollMarking;
		/// <summary>
		/// This is the roll of the class picked in lvu1 (its row in _listRollMarking is _rollRow),
		/// or null before one is picked. _isMarking is set while its ticks can be changed.
		/// </summary>
		private RollAttendance _roll;
		/// <summary>
		/// Row of the loaded roll's class in _listRollMarking, which is also its row in section 0
		/// of lvu1.
		/// </summary>
		private int _rollRow;
		/// <summary>
		/// True while ticks may be changed. RollItem_clicked ignores clicks on students when it is
		/// false, and ShowRollButtons picks which buttons to show from it.
		/// </summary>
		private bool _isMarking;
		/// <summary>
		/// Student picked in lvu0, or null before a pick or after the header of the current class
		/// is clicked. PopulateComments, PopulateStudentDetails and PopulateWorkload read it
		/// without a null check, so they run only once it is set.
		/// </summary>
		private Student _student;
		/// <summary>
		/// This is the student picked in lvu2 (Behaviour), kept apart from the one of Classes.
		/// </summary>
		private Student _behaviourStudent;
		/// <summary>
		/// Row selected in lvuBehaviour, or -1 for none. btnTrash is enabled while a row is
		/// selected and disabled whenever this is set back to -1.
		/// </summary>
		private int _lastBehaviourRow;

		/// <summary>
		/// The arrays are filled in the same order as each button's Index set in
		/// InitializeComponent, so a handler can use sender's Index to look up its partner
		/// controls. Localize has to run after InitializeComponent because it writes to those
		/// controls.
		/// </summary>
		public fragStudents (List<Control> views) : base (views)
			{
			InitializeComponent ();
			_sections      = new miSwitchButton[3] { chk0, chk1, chk2  };
			_subSections   = new miSwitchButton[3] { opt0, opt1, opt2  };
			_listView      = new miList[3]         { lvu0, lvu1, lvu2  };
			_filterButtons = new miSwitchButton[3] { btn0, btn1, btn2  };
			_panels        = new Panel[5]          { pnl0, pnl1, pnl2, pnl3, pnl4 };
			// -1 tells SwitchingIn that no section has been opened yet.
			_activeSection = -1;
			_activeSubSection = 0;
			_activeFilter = 0;
			_rollDate = DateTime.Today;
			_isHomeworkExpanded = true;
			_isAssignmentsExpanded = true;
			pnlBooks.Hide ();
			Localize ();
			}

		/// <summary>
		/// The first time the fragment comes into view, checking chk0 raises chk_SectionChanged,
		/// which loads the class list and shows Classes. On later visits the last section is kept.
		/// </summary>
		public override void SwitchingIn ()
			{
			if (_activeSection == -1)
				chk0.Checked = true;
			}
				
		// =================
		// == private API ==
		// =================
		void Localize ()
			{
			lblTitle.Text = Localized.Item ("Students");
			chk0.Text   = Localized.Item ("Classes");
			btn0.Text   = Localized.Item ("StudentsVC.BehaviourClasses");
			btn1.Text   = Localized.Item ("StudentsVC.BehaviourYear");
			btn2.Text   = Localized.Item ("StudentsVC.BehaviourSchool");
			lblStudentID.Text = Localized.Item ("StudentsVC.StudentID");
			lblClass.Text     = Localized.Item ("Biz.Class");
			lblHouse.Text     = Localized.Item ("House");
			lblTutorGroup.Text= Localized.Item ("AboutMeVC.TutorPrompt");
			lblAddress.Text   = Localized.Item ("AboutMeVC.AddressPrompt");
			lblBloodType.Text = Localized.Item ("AboutMeVC.BloodTypePrompt");
			lblAllergies.Text = Localized.Item ("StudentBiz.Allergies");
			lblGuardians.Text = Localized.Item ("StudentsVC.Parents");
			btnExport.Text    = Localized.Item ("export.caption");

			// Roll marking captions are set and its panel emptied only when the school enables
			// roll marking.
			if (MessageBoard.School.EnableRollMarking)
				{
				chk1.Text = Localized.Item ("StudentsVC.RollMarking");
				btnRollMark.Text = Localized.Item ("MarkTheRoll");
				btnRollTick.Text = Localized.Item("tick.allOff");
				btnRollAmend.Text = Localized.Item("AmendTheRoll");
				btnRollCancel.Text = Localized.Item("Cancel");
				btnRollDone.Text = Localized.Item("Done");
				WipeRollMarking ();
				}
			else
				chk1.Text = null;

			// As for roll marking, behaviour captions are set only when the school enables
			// behaviour.
			if (MessageBoard.School.EnableBehaviour)
				{
				chk2.Text = Localized.Item ("StudentsVC.Behaviour");
				WipeBehaviour ();
				}
			else
				chk2.Text = null;

			WipeComments ();
			WipeStudentDetails ();
			}

		public void RefreshDataSet (SyncFlags flags)
			{
			// Students' rows or photos came down: the lists fetched so far are fetched and drawn
			// again, and the student shown is read and shown again.
			if ((flags & (SyncFlags.Students | SyncFlags.Tabs)) == 0)
				return;
			// Only lists fetched before are fetched again; a null list stays null and is fetched
			// when its section is first opened.
			if (_listClasses != null)
				{
				_listClasses = StudentNotes.ListOfStudentComments ();
				LoadClassesList ();
				}
			// The three behaviour lists are fetched again together, since _listMyClasses alone
			// stands for all three.
			if (_listMyClasses != null)
				{
				_listMyClasses = Behaviour.ListMyClasses ();
				_listYearLevels = Behaviour.ListYearLevels ();
				_listWholeSchool = Behaviour.ListWholeSchool ();
				LoadBehaviourFilterList ();
				}
			// The student re-read depends on the section on show. With roll marking on show, the
			// Classes student is re-read and its three panels are redrawn.
			Student student = (_activeSection == (int)StudentsSection.Behaviour) ? _behaviourStudent : _student;
			if (student == null)
				return;
			// The student object is read again from its own ID and then drawn again.
			student.LoadData (student.ID);
			if (_activeSection == (int)StudentsSection.Behaviour)
				PopulateBehaviours ();
			else
				{
				PopulateComments ();
				PopulateStudentDetails ();
				PopulateWorkload ();
				}
			}

		// ---
		// --- load section list and subsection lists
		// ---
		void LoadClassesList ()
			{
			// Builds lvu0 from _listClasses. Each group adds its student list to DataSets along
			// with a closed header and one cell per student. The section index that
			// ClassItem_clicked receives therefore finds the group's students through
			// UnpackStudents.
			lvu0.WipeAll ();
			foreach (GroupStudents grp in _listClasses)
				{
				lvu0.DataSets.Add (grp.Items);
				cellHeader header = lvu0.AddHeader (grp.Key);
				header.IsExpanded = false;
				foreach (Student s in grp.Items)
					{
					cellStudent cell = new cellStudent ();
					cell.StudentName = s.FullAndPreferredName;
					cell.ImageFilename = s.ImageFilename;
					cell.HasAllergies = s.HasAllergies;
					cell.WorkloadRating = s.WorkloadRating;
					cell.HasNotes = s.HasNotes;
					lvu0.AddCell (cell);
					}
				}
			// ConfigureForDisplay is called once, after all headers and cells are added.
			lvu0.ConfigureForDisplay();
			// The rebuilt list has no class picked yet.
			_activeClass = -1;
			}

		void LoadRollMarkingList ()
			{
			// Buttons are set first so they match _roll and _isMarking, even when no roll is
			// loaded yet.
			ShowRollButtons ();
			lstDate.Items.Clear ();
			// lstDate is cleared and then holds one entry, the full date of _rollDate, in place of
			// the items set in InitializeComponent.
			lstDate.Items.Add (_rollDate.formatDateFull ());
			lvu1.WipeAll ();
			// Section 0 holds the day's classes, ticked once their roll is marked. The students of
			// the class picked follow in section 1, ticked when present.
			lvu1.DataSets.Add (_listRollMarking);
			// A saved class shows a tick (IsChosen) and no chevron. A class not yet marked shows
			// the chevron.
			foreach (ListItem item in _listRollMarking)
				lvu1.AddCell (new cellClass { Text = item.Text, ID = item.ID, IsChosen = item.IsSelected, HasChevron = !item.IsSelected });
			// The student section is added only once a roll has been loaded by LoadRoll.
			if (_roll != null)
				{
				lvu1.DataSets.Add (_roll.Attendees);
				// The students' header is the name of the class at _rollRow.
				lvu1.AddHeader (_listRollMarking [_rollRow].Text);
				foreach (RollAttendee a in _roll.Attendees)
					lvu1.AddCell (new cellClass { Text = a.StudentName, ID = a.StudentID });
				// ShowRollTicks casts the cells of section 1, so it runs only after those cells
				// exist.
				ShowRollTicks ();
				// The loaded class is kept highlighted in section 0.
				lvu1.SelectCell (0, _rollRow);
				}
			lvu1.ConfigureForDisplay ();
			}

		/// <summary>
		/// Loads the roll of the class in row of _listRollMarking: the one saved for _rollDate, or
		/// a new one.
		/// </summary>
		void LoadRoll (int row)
			{
			ListItem item = _listRollMarking [row];
			_rollRow = row;
			_roll = new RollAttendance ();
			// A saved roll is loaded by the roll ID in Key. Otherwise a new roll is built for the
			// class ID and _rollDate, and ShowRollButtons then offers Mark instead of Amend.
			if (item.IsSelected)
				_roll.LoadData (item.Key);
			else
				_roll.LoadNew (item.ID, _rollDate);
			// Example title: class text "7C" gives "7C, " followed by the full date.
			lblRollMarkingTitle.Text = string.Format ("{0}, {1}", item.Text, _rollDate.formatDateFull ());
			// Every load leaves marking mode, so ticks stay read-only until Mark or Amend is
			// pressed.
			_isMarking = false;
			LoadRollMarkingList ();
			}

		/// <summary>
		/// Row i of section 1 in lvu1 stands for Attendees[i], because LoadRollMarkingList adds
		/// cells in list order. Present shows as ticked and any other status as unticked. Requires
		/// a loaded _roll whose students are already in lvu1.
		/// </summary>
		void ShowRollTicks ()
			{
			for (int row = 0; row < _roll.Attendees.Count; row++)
				((cellClass)lvu1.Cell (1, row)).IsChosen = (_roll.Attendees [row].Status == RollStatus.Present);
			}

		/// <summary>
		/// Sets every attendee to the same status, then redraws the ticks.
		/// </summary>
		void SetRollStatus (RollStatus status)
			{
			foreach (RollAttendee a in _roll.Attendees)
				a.Status = status;
			ShowRollTicks ();
			}

		void ShowRollButtons ()
			{
			// A roll not yet saved can be marked, a saved one amended. While marking, Cancel, Tick
			// and Done take their place.
			btnRollMark.Visible = !_isMarking && (_roll != null) && _roll.IsNew;
			// With no roll loaded, neither Mark nor Amend is shown. Example: not marking and a new
			// roll shows only Mark; after Mark, Cancel, Tick and Done replace it.
			btnRollAmend.Visible = !_isMarking && (_roll != null) && !_roll.IsNew;
			btnRollCancel.Visible = _isMarking;
			btnRollTick.Visible = _isMarking;
			btnRollDone.Visible = _isMarking;
			}
		
		/// <summary>
		/// Rebuilds lvu2 from one of the three behaviour lists, chosen by _activeFilter.
		/// </summary>
		void LoadBehaviourFilterList ()
			{
			List<GroupStudents> list;
			switch (_activeFilter)
				{
				case 0:
					list = _listMyClasses;
					break;
				case 1:
					list = _listYearLevels;
					break;
				// Covers filter 2 and any other value.
				default:
					list = _listWholeSchool;
					break;
				}
			lvu2.WipeAll ();
			foreach (GroupStudents grp in list)
				{
				// Each group adds a closed header, its data set and one cell per student, in list
				// order. The section index that BehaviourItem_clicked receives therefore matches
				// the group's position in the list.
				cellHeader header = lvu2.AddHeader (grp.Key);
				header.IsExpanded = false;
				lvu2.DataSets.Add (grp.Items);
				foreach (Student s in grp.Items)
					{
					cellPlain cell = new cellPlain ();
					cell.Text = s.FullAndPreferredName;
					// Students with awards are drawn in blue. PopulateBehaviours fetches an award
					// list only for those students.
					if (s.HasAwards)
						cell.TextColor = Color.Blue;
					lvu2.AddCell (cell);
					}
				}
			lvu2.ConfigureForDisplay ();
			}

		void LoadYearLevelsList ()
			{
			}

		void LoadWholeSchoolList ()
			{
			}

		/// <summary>
		/// Sets the sub-section buttons and shows the left-hand controls and right-hand panel of
		/// _activeSection. HideSection is its reverse and is called before _activeSection changes.
		/// The panel index is _activeSubSection (0–2) for Classes, 3 for roll marking and 4 for
		/// behaviour.
		/// </summary>
		void ShowPanel ()
			{
			int showIndex = 0;
			switch ((StudentsSection)_activeSection)
				{
				case StudentsSection.Classes:
					opt0.Text = Localized.Item("StudentsVC.Comments");
					opt1.Text = string.Format(Localized.Item("StudentsVC.StudentDetails"), Localized.Item("Students"));
					opt2.Text = Localized.Item("StudentsVC.Workload");
					// The button of the sub-section on show is disabled, so it cannot be pressed
					// again. The other two stay enabled.
					opt0.Enabled = (_activeSubSection != (int)StudentsSubSection.Comments);
					opt1.Enabled = (_activeSubSection != (int)StudentsSubSection.Details);
					opt2.Enabled = (_activeSubSection != (int)StudentsSubSection.Workload);
					showIndex = _activeSubSection;
					lvu0.Visible = true;
					break;
				case StudentsSection.RollMarking:
					// In the single-panel sections opt0 serves as a disabled caption, and the
					// other two buttons are blanked and disabled.
					opt0.Text = Localized.Item("StudentsVC.Attendance");
					opt0.Enabled = false;
					opt1.Text = null;
					opt1.Enabled = false;
					opt2.Text = null;
					opt2.Enabled = false;
					showIndex = 3;
					lstDate.Visible = true;
					lvu1.Visible = true;
					break;
				case StudentsSection.Behaviour:
					opt0.Text = MessageBoard.School.AwardsTerminology;
					opt0.Enabled = false;
					opt1.Text = null;
					opt1.Enabled = false;
					opt2.Text = null;
					opt2.Enabled = false;
					showIndex = 4;
					btn0.Visible = true;
					btn1.Visible = true;
					btn2.Visible = true;
					lvu2.Visible = true;
					break;
				}
			_isSwitching = true;
			// opt0 is checked for the comments panel and for the roll and behaviour panels.
			// Example: roll marking gives index 3, so opt0 is checked and opt1 and opt2 are not.
			opt0.Checked = ((showIndex == 0) || (showIndex > 2));
			opt1.Checked = ((_activeSection == (int)StudentsSection.Classes) && (showIndex == 1));
			opt2.Checked = ((_activeSection == (int)StudentsSection.Classes) && (showIndex == 2));
			_isSwitching = false;
			// Only the chosen panel is shown here. The panels of the previous section were hidden
			// by HideSection beforehand.
			switch (showIndex)
				{
				case 0:
					pnl0.Visible = true;
					break;
				case 1:
					pnl1.Visible = true;
					break;
				case 2:
					pnl2.Visible = true;
					break;
				case 3:
					pnl3.Visible = true;
					break;
				case 4:
					pnl4.Visible = true;
					break;
				}
			}

		// ---
		// --- Populate right hand panel details
		// ---
		void PopulateComments ()
			{
			// The title uses the localized pattern with the student's full and preferred name.
			lblCommentName.Text = string.Format (Localized.Item("studentNotes.description"), _student.FullAndPreferredName);
			// With notes, the student's notes are fetched and rendered as an HTML table in the
			// browser control. Each note has a bold date row, an indented body and a 20-pixel
			// spacer row.
			if (_student.HasNotes)
				{
				// 1500 is only the builder's starting capacity; it grows as notes are added.
				StringBuilder body = new StringBuilder (1500);
				btnCommentAdd.Enabled = true;
				// --- populate comments
				List<StudentNotes> noteList = StudentNotes.ListOfCommentsForStudent (_student.ID);
				// HTMLwrapper opens html, head, style and body, and the end of this method closes
				// them.
				body.Append (HTMLwrapper ());
				body.Append ("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
				foreach (StudentNotes n in noteList)
					{
					body.Append ("<tr><td colspan=\"2\"><b>");
					body.Append (n.ForDate.formatDateFull ());
					body.Append ("</b></td></tr>");
					body.Append ("<tr><td width=\"20\"></td><td>");
					// The note is HTML-encoded before its newlines become <br>, so the inserted
					// tags survive while any markup typed into a note shows as plain text.
					// Example: "a<b\nc" becomes "a&lt;b<br>c". Doing the replace first would
					// escape the <br> tags. A null note is treated as empty.
					body.Append (WebUtility.HtmlEncode (n.Note ?? "").Replace ("\n", "<br>"));
					body.Append ("</td></tr>");
					body.Append ("<tr><td colspan=\"2\" style=\"height:20px;\"></td></tr>");
					}
				body.AppendLine ("</table></body></html>");
				txtComments.DocumentText = body.ToString ();
				}
			else
				{
				// Adding a note is allowed with or without notes; editing is offered only when
				// notes exist.
				btnCommentAdd.Enabled = true;
				// A null DocumentText empties the browser control.
				txtComments.DocumentText = null;
				}
			btnCommentEdit.Visible = _student.HasNotes;
			}

		void PopulateStudentDetails ()
			{
			lblStudentName.Text = _student.FullAndPreferredName;
			datStudentID.Text = _student.TimeTableID;
			datClass.Text = _student.DisplayYearGroup;
			datHouse.Text = _student.House;
			datTutorGroup.Text = _student.DisplayTutorGroup;
			datAddress.Text = _student.DisplayAddress;
			datEmailAddress.Text = _student.EmailAddress;
			datBloodType.Text = _student.BloodType;
			// Allergies pass through Localized.ToCrLf before going into the multiline TextBox.
			datAllergies.Text = Localized.ToCrLf (_student.Allergies);
			// Photo and guardians are drawn last, each by its own method.
			PopulateStudentPhoto (_student.ImageFilename);
			PopulateGuardians ();
			}
		
		/// <summary>
		/// Rebuilds lvuWorkload with two sections: homework at 0 and assignments at 1.
		/// WorkloadHeader_clicked relies on that order. Each header takes its open state from the
		/// saved flag, so switching students keeps the user's choice. Every item cell starts
		/// closed.
		/// </summary>
		void PopulateWorkload ()
			{
			lvuWorkload.WipeAll ();
			List<Workload> list;
			cellHeader header;
			cellWorkload cell;
			// --- homework assigned for student
			list = _student.HomeworkLoad ();
			// The data set is added before its header and cells, matching the order used for the
			// assignments below.
			lvuWorkload.DataSets.Add (list);
			header = lvuWorkload.AddHeader (MessageBoard.School.HomeworkTerminology);
			header.IsExpanded = _isHomeworkExpanded;
			header.CellColor      = Color.FromArgb (255, 223,  85);
			header.HighlightColor = Color.FromArgb (230, 200,  76);
			foreach (Workload w in list)
				{
				cell = new cellWorkload ();
				cell.workload = w;
				cell.IsExpanded = false;
				lvuWorkload.AddCell (cell);
				}
			// -- assignments assigned for student
			list = _student.AssignmentLoad ();
			lvuWorkload.DataSets.Add (list);
			header = lvuWorkload.AddHeader (MessageBoard.School.Tab3Terminology);
			header.IsExpanded = _isAssignmentsExpanded;
			header.CellColor      = Color.FromArgb (201, 183, 164);
			header.HighlightColor = Color.FromArgb (181, 165, 148);
			foreach (Workload w in list)
				{
				cell = new cellWorkload ();
				cell.workload = w;
				cell.IsExpanded = false;
				lvuWorkload.AddCell (cell);
				}
			lvuWorkload.ConfigureForDisplay ();
			}

		/// <summary>
		/// Shows the student's photo scaled to the constants in AppConstants, or the placeholder
		/// when filename is null or the file is absent. WipeStudentDetails passes null to get the
		/// placeholder.
		/// </summary>
		void PopulateStudentPhoto (string filename)
			{
			Size size;
			Bitmap image;
 			if ((filename != null) && MessageBoard.FileManager.FileExists (filename))
				{
				// The loaded bitmap is disposed once the resized copy exists; only the copy goes
				// into the PictureBox.
				Bitmap raw = (Bitmap)Image.FromFile (filename);
				image = MiControls.ResizeImage (raw, AppConstants.STUDENT_IMAGE_WIDTH, AppConstants.STUDENT_IMAGE_HEIGHT);
				raw.Dispose ();
				}
			else
				image = Common.TheResource ("placeholder_medium");
			// pnlPhoto is 4 pixels wider and taller than the image to make room for the corner and
			// shadow panels anchored to its right and bottom. Example: a 120 × 160 image gives a
			// 124 × 164 panel.
			size = new Size (image.Width + 4, image.Height + 4);
			imgStudent.Size = image.Size;
			imgStudent.Image = image;
			pnlPhoto.Size = size;
			}

		/// <summary>
		/// Rebuilds lvuGuardians with one cell per guardian of _student. The guardian list itself
		/// is added as the data set.
		/// </summary>
		void PopulateGuardians ()
			{
			lvuGuardians.WipeAll ();
			lvuGuardians.DataSets.Add (_student.Guardians);
			foreach (Guardian p in _student.Guardians)
				{
				cellGuardian cell = new cellGuardian();
				cell.GuardianName = p.FormalName;
				cell.PhoneNumber = p.PhoneNumber;
				cell.EmailAddress = p.eMailAddress;
				cell.IsEmergencyContact = p.IsEmergencyContact;
				lvuGuardians.AddCell (cell);
				}
			lvuGuardians.ConfigureForDisplay ();
			}

		/// <summary>
		/// Draws the award list of _behaviourStudent. The list is fetched and shown only when the
		/// student has awards; otherwise lvuBehaviour is emptied and hidden. Either way no row is
		/// selected afterwards, so the delete button is disabled.
		/// </summary>
		void PopulateBehaviours ()
			{
			lblBehaviourTitle.Text = string.Format (Localized.Item ("TextPanelVC.JournalNotes"), Localized.Item ("StudentsVC.Behaviour"), _behaviourStudent.FullAndPreferredName);
			lvuBehaviour.WipeAll ();
			// The old list is gone, so the old selection is dropped before any new cells exist.
			_lastBehaviourRow = -1;
			if (_behaviourStudent.HasAwards)
				{
				cellBehaviour cell;
				List<Behaviour> list = Behaviour.BehaviourListForStudent (_behaviourStudent.ID);
				lvuBehaviour.DataSets.Add (list);
				foreach (Behaviour b in list)
					{
					cell = new cellBehaviour ();
					cell.Behaviour = b;
					cell.ShowSeparator = false;
					cell.AllowClickForSelect = true;
					lvuBehaviour.AddCell (cell);
					}
				lvuBehaviour.ConfigureForDisplay ();
				lvuBehaviour.Visible = true;
				}
			else
				lvuBehaviour.Visible = false;
			btnTrash.Enabled = false;
			}
		
		// ---
		// --- Wiping panels - empty them out
		// --
		void WipeComments ()
			{
			lblCommentName.Text = null;
			btnCommentEdit.Visible = false;
			btnCommentAdd.Enabled = false;
			txtComments.DocumentText = null;
			}

		/// <summary>
		/// Empties every detail field, puts the placeholder photo back and empties the guardian
		/// list.
		/// </summary>
		void WipeStudentDetails ()
			{
			lblStudentName.Text = null;
			datStudentID.Text = null;
			datClass.Text = null;
			datHouse.Text = null;
			datTutorGroup.Text = null;
			datAddress.Text = null;
			datEmailAddress.Text = null;
			datBloodType.Text = null;
			datAllergies.Text = null;
			PopulateStudentPhoto (null);
			WipeGuardians ();
			}

		void WipeGuardians ()
			{
			lvuGuardians.WipeAll ();
			}

		/// <summary>
		/// Roll marking starts with a blank title until LoadRoll writes one.
		/// </summary>
		void WipeRollMarking ()
			{
			lblRollMarkingTitle.Text = "";
			}
		
		void WipeBehaviour ()
			{
			lvuBehaviour.WipeAll ();
			lblBehaviourTitle.Text = "";
			}

		void WipeWorkload ()
			{
			lvuWorkload.WipeAll ();
			}
		
		/// <summary>
		/// Hides what ShowPanel showed for the current section. With _activeSection at -1 no case
		/// matches and nothing changes.
		/// </summary>
		void HideSection ()
			{
			switch ((StudentsSection)_activeSection)
				{
				case StudentsSection.Classes:
					lvu0.Visible = false;
					pnl0.Visible = false;
					pnl1.Visible = false;
					pnl2.Visible = false;
					break;
				case StudentsSection.RollMarking:
					lvu1.Visible = false;
					lstDate.Visible = false;
					pnl3.Visible = false;
					break;
				case StudentsSection.Behaviour:
					btn0.Visible = false;
					btn1.Visible = false;
					btn2.Visible = false;
					lvu2.Visible = false;
					pnl4.Visible = false;
					break;
				}
			}
		
		/// <summary>
		/// Returns the opening of the comments page: a style block with the font, size and zero
		/// margin, and a body set to scroll with overflow auto. It leaves body and html open for
		/// PopulateComments to close.
		/// </summary>
		string HTMLwrapper ()
			{
			StringBuilder sb = new StringBuilder (150);
			sb.AppendLine ("<html>");
			sb.AppendLine ("<head>");
			sb.AppendLine ("<style>");
			sb.AppendLine ("body {");
			sb.AppendLine ("  font-family:\"Helvetica\",\"Sans-Serif\";");
			sb.AppendLine ("  font-size:12pt;");
			sb.AppendLine ("  margin:0;");
			sb.AppendLine ("}");
			sb.AppendLine ("</style>");
			sb.AppendLine ("</head>");
			sb.AppendLine ("<body style=\"overflow: auto\">");
			return sb.ToString ();
			}
		
		/// <summary>
		/// Loads the note with this ID into the text editor dialog. Only when the dialog returns OK
		/// does it save the new text, start a sync and redraw the comments; a cancel changes
		/// nothing.
		/// </summary>
		void EditComment (string ID)
			{
			StudentNotes c = new StudentNotes ();
			c.LoadData (ID);
			frmTextEdit frm = new frmTextEdit (ParentViews)
				{
				Name = "frmEditStudentNote",
				InitialText = c.Note,
				Caption = string.Format (Localized.Item("StudentNoteVC.Note"), _student.FullName)
				};
			// The dialog's bounds come from SystemSettings, relative to the main form.
			frm.Bounds = SystemSettings.Bounds (frm, Common.MainForm);
			frm.ShowDialog ();
			if (frm.DialogResult == DialogResult.OK)
				{
				c.Note = frm.NewText;
				c.SaveData ();
				Common.MainForm.PerformSyncData (false);
				// --- update displayed information
				PopulateComments ();
				}
			}
		// ================
		// == Control API ==
		// ================
		protected void chk_SectionChanged (object sender, EventArgs e)
			{
			if (_isSwitching)
				return;
			// HideSection reads _activeSection, so it must run before the index is changed below.
			HideSection ();
			_isSwitching = true;
			miSwitchButton chooser = (miSwitchButton)sender;
			int chk_index = chooser.Index;
			// Unchecking the other buttons raises their CheckedChanged again, and _isSwitching
			// makes those calls return at once. Their Enabled follows the school settings, so a
			// disabled section stays unreachable.
			for (int i = 0; i < _sections.Length; i++)
				{
				if (i != chk_index)
					{
					_sections[i].Checked = false;
					switch (i)
						{
						case 0:
							_sections[0].Enabled  = true;						; break;
						case 1:
							_sections[1].Enabled  = MessageBoard.School.EnableRollMarking;	break;
						case 2:
							_sections[2].Enabled  = MessageBoard.School.EnableBehaviour;		break;
						}
					}
				}
			// The chosen button is disabled so it cannot be pressed a second time or unchecked by
			// the user.
			_sections[chk_index].Enabled = false;
			_isSwitching = false;
			_activeSection = chk_index;
			// Each section fetches and builds its list only while its field is still null.
			// Returning to a section reuses what was built before.
			switch ((StudentsSection)_activeSection)
				{
				case StudentsSection.Classes:
					if (_listClasses == null)
						{
						_listClasses = StudentNotes.ListOfStudentComments ();
						LoadClassesList ();
						}
					break;
				case StudentsSection.RollMarking:
					if (_listRollMarking == null)
						{
						_listRollMarking = RollAttendance.ListOfClasses (_rollDate);
						LoadRollMarkingList ();
						}
					break;
				case StudentsSection.Behaviour:
					if (_listMyClasses == null)
						{
						_listMyClasses = Behaviour.ListMyClasses ();
						_listYearLevels = Behaviour.ListYearLevels ();
						_listWholeSchool = Behaviour.ListWholeSchool ();
						LoadBehaviourFilterList ();
						}
					break;
				}
			ShowPanel ();
			// Export is offered only in Classes.
			btnExport.Visible = (_activeSection == (int)StudentsSection.Classes);
			// Focus moves to btnDummy, which InitializeComponent places off-screen at x = -65, so
			// no visible button keeps the focus.
			btnDummy.Focus();
			}

		/// <summary>
		/// Handles the sub-section buttons: it makes the pressed button the only one checked and
		/// disabled, hides the panel of the last Classes sub-section, and shows the right panel.
		/// Outside Classes the other buttons are disabled, and panel 3 or 4 is shown again.
		/// </summary>
		protected void chk_SubSectionChanged (object sender, EventArgs e)
			{
			// --- stop recursive calls - only when a new check is selected
			if (_isSubSwitching)
				return;
			// --- retrieve the source control's index
			miSwitchButton chooser = (miSwitchButton)sender;
			int chk_index = chooser.Index;
			_isSubSwitching = true;
			for (int i = 0; i < _subSections.Length; i++)
				{
				// --- update all controls except the one for the chosen index
				if (i != chk_index)
					{
					_subSections[i].Checked = false;
					// Outside Classes the other sub-section buttons stay disabled, matching
					// ShowPanel.
					_subSections[i].Enabled = (_activeSection == (int)StudentsSection.Classes);
					}
				}
			// --- make sure selected control is disabled
			_subSections[chk_index].Enabled = false;
			// --- change to that sub-section's panel
			_panels[_activeSubSection].Visible = false;
			if (_activeSection == (int)StudentsSection.Classes)
				{
				_panels[chk_index].Visible = true;
				_activeSubSection = chk_index;
				}
			else
				{
				switch ((StudentsSection)_activeSection)
					{
					case StudentsSection.RollMarking:
						_panels[3].Visible = true;
						break;
					case StudentsSection.Behaviour:
						_panels[4].Visible = true;
						break;
					}
				}
			_isSubSwitching = false;
			}

		/// <summary>
		/// Handles the behaviour filter buttons, one down at a time, then rebuilds lvu2 for the
		/// chosen filter. The behaviour panel still shows the last student picked until another is
		/// clicked.
		/// </summary>
		protected void chk_FilterChanged (object sender, EventArgs e)
			{
			if (_isSwitching)
				return;
			// --- retrieve the source control's index
			miSwitchButton chooser = (miSwitchButton)sender;
			int btn_index = chooser.Index;
			// --- update the two toggles that weren't modified
			_isSwitching = true;
			for (int i = 0; i < _filterButtons.Length; i++)
				{
				if (i != btn_index)
					{
					// Unchecking raises this handler again for that button, and _isSwitching makes
					// it return.
					_filterButtons[i].Checked = false;
					_filterButtons[i].Enabled = true;
					}
				}
			// --- make sure selected control is disabled
			_filterButtons[btn_index].Enabled = false;
			_isSwitching = false;
			_activeFilter = btn_index;
			LoadBehaviourFilterList ();
			}

		private void btnCommentEdit_Click (object sender, EventArgs e)
			{
			// Lists the student's notes; on OK the chosen CommentID is opened by EditComment.
			frmCommentsList frm = new frmCommentsList ();
			frm.StudentID = _student.ID;
			frm.Bounds = SystemSettings.Bounds (frm, Common.MainForm);
			frm.ShowDialog ();
			if (frm.DialogResult == DialogResult.OK)
				EditComment (frm.CommentID);
			}

		/// <summary>
		/// Opens an empty editor. On OK, a new note dated now is saved for _student and a sync is
		/// started.
		/// </summary>
		private void btnCommentAdd_Click (object sender, EventArgs e)
			{
			frmTextEdit frm = new frmTextEdit (ParentViews)
				{
				Name = "frmEditStudentNote", 
				InitialText = "",
				Caption = string.Format (Localized.Item ("StudentNoteVC.Note"), _student.FullName)
				};
			frm.Bounds = SystemSettings.Bounds (frm, Common.MainForm);
			frm.ShowDialog ();
			if (frm.DialogResult == DialogResult.OK)
				{
				StudentNotes c = new StudentNotes ();
				c.LoadNew ();
				c.ForDate = DateTime.Now;
				c.StudentID = _student.ID;
				c.Note = frm.NewText;
				c.SaveData ();
				Common.MainForm.PerformSyncData (false);
				// Setting HasNotes locally makes PopulateComments take the notes branch and fetch
				// the new note.
				_student.HasNotes = true;
				PopulateComments ();
				}
			}
		
		private void btnExport_Click (object sender, EventArgs e)
			{
			// Places the export dialog at its saved location when one exists. Otherwise it uses a
			// point from the main form plus an offset from opt0. Example: main form at (100, 100)
			// with opt0 at (469, 56) gives (619, 166).
			frmExportComments frm = new frmExportComments (ParentViews);
			Point loc;
			if (SystemSettings.HasSetting (frm, "Location"))
				loc = SystemSettings.Bounds (frm, this).Location;
			else
				{
				// The result is not used here; the location comes from the main form below.
				SystemSettings.Bounds (frm, this);
				loc = Common.MainForm.Location;
				loc.X += opt0.Left + 50;
				loc.Y += opt0.Top + 60 - 50;
				}
			frm.Location = loc;
			frm.ShowDialog ();
			if (frm.DialogResult == DialogResult.OK)
				{
				string caption = "";
				string message = "";
				int width = 500;
				// Email sends the comments to the current teacher's own address. Clipboard copies
				// them and the message gives their length. The message box is 500 wide for email
				// and 440 for clipboard.
				switch (frm.ExportMode)
					{
					case ExportCommentsMode.eMail:
						WebService.SendEmail
							(
							Localized.Item("export.subject"), 
							frm.Comments, 
							MessageBoard.CurrentTeacher.EmailAddress, 
							MessageBoard.CurrentTeacher.FullName
							);
						caption = Localized.Item("StudentsVC.eMail");
						message = String.Format("{0} {1}", Localized.Item("export.subject"), Localized.Item("export.sent"));
						break;
					case ExportCommentsMode.PastBuffer:
						Clipboard.SetText (frm.Comments);
						caption = Localized.Item("export.pasteboard");
						message = Utils.PasteboardMessage (frm.Comments.Length);
						width = 440;
						break;
					}
				frmMessageBox fm = new frmMessageBox ();
				fm.Show (message, caption, new Size (width, 120));
				}
			}
		// ============================
		// == Controls Event Handlers ==
		// ============================

		// ---
		// --- Click on classlist lvu.
		// ---
		void ClassHeader_clicked (int section)
			{
			// --- if the selected index clicked upon, clear the detail screens
			if (section == _activeClass)
				{
				_student = null;
				WipeComments ();
				WipeStudentDetails ();
				WipeWorkload ();
				}
			}

		/// <summary>
		/// The section index selects the group's students from lvu0's data sets, and row picks the
		/// student. All three Classes panels are filled, whichever one is visible, so switching
		/// sub-section shows the same student without reloading.
		/// </summary>
		void ClassItem_clicked (int section, int row)
			{
			List<Student> list = lvu0.UnpackStudents (section);
			_student = list [row];
			PopulateComments ();
			PopulateStudentDetails ();
			PopulateWorkload ();
			_activeClass = section;
			}

		// ---
		// --- Workload click callbacks
		// ---
		void WorkloadHeader_clicked (int section)
			{
			switch (section)
				{
				case 0:
					_isHomeworkExpanded = !_isHomeworkExpanded;
					break;
				case 1:
					_isAssignmentsExpanded = !_isAssignmentsExpanded;
					break;
				}
			}

		// ---
		// --- Roll marking click callbacks - 
		// --- either lstDate or lvu1.
		// ---
		void RollItem_clicked (int section, int row)
			{
			// A class (section 0) loads its roll. A student (section 1) is ticked or unticked while
			// the roll is being marked.
			if (section == 0)
				LoadRoll (row);
			else if (_isMarking)
				{
				RollAttendee a = _roll.Attendees [row];
				// A present student becomes absent and any other status becomes present; then
				// every tick is redrawn.
				a.Status = (a.Status == RollStatus.Present) ? RollStatus.Absent : RollStatus.Present;
				ShowRollTicks ();
				}
			}

		/// <summary>
		/// Picks the student from the group's data set in lvu2 and draws that student's awards.
		/// _student from Classes is left as it was.
		/// </summary>
		void BehaviourItem_clicked (int section, int row)
			{
			List<Student> list = lvu2.UnpackStudents (section);
			_behaviourStudent = list [row];
			PopulateBehaviours ();
			}

		/// <summary>
		/// Opens or closes the clicked workload item. The cell is deselected and the list laid out
		/// again for its new height.
		/// </summary>
		void WorkloadItem_clicked (int section, int row)
			{
			// --- skip the headings
			if (section >= 0)
				{
				cellWorkload cell = (cellWorkload)lvuWorkload.Cell (section, row);
				cell.IsSelected = false;
				cell.IsExpanded = !cell.IsExpanded;
				lvuWorkload.ConfigureForDisplay ();
				}
			}

		void GuardianItem_clicked (int section, int row)
			{
			}

		// ---
		// --- Roll marking button responses
		// ---
		private void btnRollMark_Click (object sender, EventArgs e)
			{
			// A new roll starts with every student present.
			SetRollStatus (RollStatus.Present);
			// Marking then starts the same way as for a saved roll.
			btnRollAmend_Click (sender, e);
			}

		/// <summary>
		/// The button's Tag holds whether the last press unticked everyone; btnRollAmend_Click
		/// resets it to false. Example: first press with Tag false sets the text to "tick.allOn",
		/// stores true and makes all absent. A second press restores "tick.allOff", stores false
		/// and makes all present.
		/// </summary>
		private void btnRollTick_Click (object sender, EventArgs e)
			{
			bool tick = Utils.ToBool (btnRollTick.Tag);
			if (tick)
				btnRollTick.Text = Localized.Item ("tick.allOff");
			else
				btnRollTick.Text = Localized.Item ("tick.allOn");
			tick = !tick;
			btnRollTick.Tag = tick;
			// After the flip a true Tag means all were unticked.
			SetRollStatus (tick ? RollStatus.Absent : RollStatus.Present);
			}

		/// <summary>
		/// Enters marking mode and resets the tick toggle, so the first Tick press unticks
		/// everyone.
		/// </summary>
		private void btnRollAmend_Click (object sender, EventArgs e)
			{
			_isMarking = true;
			btnRollTick.Tag = false;
			btnRollTick.Text = Localized.Item ("tick.allOff");
			ShowRollButtons ();
			}

		private void btnRollCancel_Click (object sender, EventArgs e)
			{
			// The roll is loaded again, which drops the ticks changed.
			LoadRoll (_rollRow);
			}

		private void btnRollDone_Click (object sender, EventArgs e)
			{
			// The roll and each attendee row are saved for upload, then read back.
			_roll.SaveData ();
			foreach (RollAttendee a in _roll.Attendees)
				a.SaveData ();
			// The class is marked saved and keyed by the roll's ID, so the next LoadRoll for this
			// row loads the saved roll and not a new one.
			ListItem item = _listRollMarking [_rollRow];
			item.Key = _roll.ID;
			item.IsSelected = true;
			Common.MainForm.PerformSyncData (false);
			// Reloading leaves marking mode and redraws lvu1, where the class now shows its tick.
			LoadRoll (_rollRow);
			}

		// ---
		// --- behaviour button responses
		// ---
		private void btnBehaviourAdd_Click (object sender, EventArgs e)
			{
			// Nothing happens until a student has been picked in lvu2.
			if (_behaviourStudent == null)
				return;
			frmBehaviourEdit frm = new frmBehaviourEdit ();
			Behaviour b = new Behaviour ();
			b.LoadNew (_behaviourStudent.ID, chk1.Checked);
			frm.Behaviour = b;
			frm.Bounds = SystemSettings.Bounds (frm, Common.MainForm);
			frm.ShowDialog ();
			// The new award is saved only when the dialog returns OK.
			if (frm.DialogResult == DialogResult.OK)
				{
				b.SaveData ();
				// The flag is set locally so that PopulateBehaviours lists the new award.
				_behaviourStudent.HasAwards = true;
				PopulateBehaviours ();
				Common.MainForm.PerformSyncData (false);
				}
			}
		
		/// <summary>
		/// Keeps one award row selected by hand: the previous row is deselected, the clicked row
		/// selected and delete enabled. Rows are addressed in section 0 because PopulateBehaviours
		/// adds a single data set with no header.
		/// </summary>
		void behaviourItem_clicked (int section, int row)
			{
			cellBehaviour cell;
			if (_lastBehaviourRow >= 0)
				{
				cell = (cellBehaviour)lvuBehaviour.Cell (0, _lastBehaviourRow);
				cell.IsSelected = false;
				}
			_lastBehaviourRow = row;
			cell = (cellBehaviour)lvuBehaviour.Cell (0, _lastBehaviourRow);
			cell.IsSelected = true;
			btnTrash.Enabled = true;
			}

		private void btnTrash_Click (object sender, EventArgs e)
			{
			// The behaviour object behind the selected row is taken from section 0's data set.
			List<Behaviour> list = lvuBehaviour.UnpackBehaviours (0);
			Behaviour b = list [_lastBehaviourRow];
			// The confirmation opens at pnl4's popup point moved 95 right and 3 down.
			Point pos = base.PopupPoint (pnl4);
			pos.X += 95;
			pos.Y += 3;
			// Syncing is off while the dialog is open and is turned back on afterwards, then a
			// sync runs whether or not anything was deleted.
			Common.MainForm.SyncingActive = false;
			frmConfirmation frm = new frmConfirmation (Localized.Item ("Item"), b.Comment);
			frm.Location = pos;
			frm.ShowDialog ();
			if (frm.DialogResult == DialogResult.OK)
				{
				b.Delete ();
				// The object and its cell are removed at the same index, so the data set stays
				// aligned with the cells.
				list.RemoveAt (_lastBehaviourRow);
				lvuBehaviour.RemoveCell (_lastBehaviourRow);
				lvuBehaviour.ConfigureForDisplay ();
				// No row is selected any more, as after PopulateBehaviours.
				_lastBehaviourRow = -1;
				btnTrash.Enabled = false;
				}
			Common.MainForm.SyncingActive = true;
			Common.MainForm.PerformSyncData (false);
			}

		// ======================
		// == Designer support ==
		// ======================
		private IContainer components;
		private Label lblTitle;
		private Panel pnlLists;
		private miList lvu0;
		private miList lvu2;
		private miList lvu1;
		private miSwitchButton chk2;
		private miSwitchButton chk1;
		private miSwitchButton chk0;
		private miSwitchButton opt2;
		private miSwitchButton opt1;
		private miSwitchButton opt0;
		private Panel pnl2;
		private Panel pnl1;
		private Panel pnl0;
		private miSwitchButton btn2;
		private miSwitchButton btn1;
		private miSwitchButton btn0;
		private ListBox lstDate;
		private Button btnExport;
		protected Button btnDummy;
		private Panel pnl4;
		private Panel pnl3;
		private Panel pnlPhoto;
		private PictureBox imgStudent;
		private Panel pnlPhotoCorner;
		private Panel pnlShadowRight;
		private Panel pnlShadowBottom;
		private Panel pnlStudentName;
		private Label lblStudentName;
		private WebBrowser txtComments;
		private Label lblCommentName;
		private Button btnCommentAdd;
		private Button btnCommentEdit;
		private Label datAddress;
		private Label lblAddress;
		private Label datTutorGroup;
		private Label lblTutorGroup;
		private Label datHouse;
		private Label lblHouse;
		private Label datClass;
		private Label lblClass;
		private Label datStudentID;
		private Label lblStudentID;
		private miList lvuGuardians;
		private Label datEmailAddress;
		private Label datBloodType;
		private Label lblBloodType;
		private Label lblGuardians;
		private PictureBox imgAllergies;
		private Panel pnlMedical;
		private TextBox datAllergies;
		private Label lblAllergies;
		private miList lvuWorkload;
		private Button btnBehaviourAdd;
		private miList lvuBehaviour;
		private Label lblBehaviourTitle;
		private Button btnRollMark;
		private Label lblRollMarkingTitle;
		private Button btnRollDone;
		private Button btnRollCancel;
		private Button btnRollAmend;
		private Button btnRollTick;
		private Button btnTrash;

		/// <summary>
		/// Disposes the designer container when disposing, then lets the base class dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
			{
			if (disposing && (components != null))
				components.Dispose ();
			base.Dispose (disposing);
			}

		/// <summary>
		/// Builds every control of the fragment, sets its layout and wires its events. Layout is
		/// suspended on each container first and resumed at the end, so the controls are sized only
		/// once.
		/// </summary>
		private void InitializeComponent ()
			{
			ComponentResourceManager resources = new ComponentResourceManager (typeof (fragStudents));
			this.lblTitle = new Label ();
			this.pnlLists = new Panel ();
			this.lvu0 = new miList ();
			this.btn2 = new miSwitchButton ();
			this.btn1 = new miSwitchButton ();
			this.btn0 = new miSwitchButton ();
			this.lvu2 = new miList ();
			this.lstDate = new ListBox ();
			this.lvu1 = new miList ();
			this.chk2 = new miSwitchButton ();
			this.chk1 = new miSwitchButton ();
			this.chk0 = new miSwitchButton ();
			this.opt2 = new miSwitchButton ();
			this.opt1 = new miSwitchButton ();
			this.opt0 = new miSwitchButton ();
			this.pnl0 = new Panel ();
			this.txtComments = new WebBrowser ();
			this.lblCommentName = new Label ();
			this.btnCommentAdd = new Button ();
			this.btnCommentEdit = new Button ();
			this.pnl1 = new Panel ();
			this.lvuGuardians = new miList ();
			this.datEmailAddress = new Label ();
			this.datBloodType = new Label ();
			this.lblBloodType = new Label ();
			this.lblGuardians = new Label ();
			this.imgAllergies = new PictureBox ();
			this.pnlMedical = new Panel ();
			this.datAllergies = new TextBox ();
			this.lblAllergies = new Label ();
			this.datAddress = new Label ();
			this.lblAddress = new Label ();
			this.datTutorGroup = new Label ();
			this.lblTutorGroup = new Label ();
			this.datHouse = new Label ();
			this.lblHouse = new Label ();
			this.datClass = new Label ();
			this.lblClass = new Label ();
			this.datStudentID = new Label ();
			this.lblStudentID = new Label ();
			this.pnlPhoto = new Panel ();
			this.imgStudent = new PictureBox ();
			this.pnlPhotoCorner = new Panel ();
			this.pnlShadowRight = new Panel ();
			this.pnlShadowBottom = new Panel ();
			this.pnlStudentName = new Panel ();
			this.lblStudentName = new Label ();
			this.pnl2 = new Panel ();
			this.lvuWorkload = new miList ();
			this.btnExport = new Button ();
			this.btnDummy = new Button ();
			this.pnl3 = new Panel ();
			this.btnRollDone = new Button ();
			this.btnRollCancel = new Button ();
			this.btnRollAmend = new Button ();
			this.btnRollTick = new Button ();
			this.btnRollMark = new Button ();
			this.lblRollMarkingTitle = new Label ();
			this.pnl4 = new Panel ();
			this.btnBehaviourAdd = new Button ();
			this.lvuBehaviour = new miList ();
			this.lblBehaviourTitle = new Label ();
			this.btnTrash = new Button ();
			this.pnl.SuspendLayout ();
			this.pnlLists.SuspendLayout ();
			this.pnl0.SuspendLayout ();
			this.pnl1.SuspendLayout ();
			((ISupportInitialize)(this.imgAllergies)).BeginInit ();
			this.pnlMedical.SuspendLayout ();
			this.pnlPhoto.SuspendLayout ();
			((ISupportInitialize)(this.imgStudent)).BeginInit ();
			this.pnlStudentName.SuspendLayout ();
			this.pnl2.SuspendLayout ();
			this.pnl3.SuspendLayout ();
			this.pnl4.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// pnl
			// 
			this.pnl.Controls.Add (this.pnl4);
			this.pnl.Controls.Add (this.pnl1);
			this.pnl.Controls.Add (this.pnl2);
			this.pnl.Controls.Add (this.pnl3);
			this.pnl.Controls.Add (this.pnl0);
			this.pnl.Controls.Add (this.btnDummy);
			this.pnl.Controls.Add (this.btnExport);
			this.pnl.Controls.Add (this.opt2);
			this.pnl.Controls.Add (this.opt1);
			this.pnl.Controls.Add (this.opt0);
			this.pnl.Controls.Add (this.pnlLists);
			this.pnl.Controls.Add (this.chk2);
			this.pnl.Controls.Add (this.chk1);
			this.pnl.Controls.Add (this.chk0);
			this.pnl.Controls.Add (this.lblTitle);
			// Each SetChildIndex call with 0 moves that control to the front of the z-order. The
			// last one moved, pnl4, ends in front, and pnlBooks, moved first, ends behind the rest
			// of this group.
			this.pnl.Controls.SetChildIndex (this.pnlBooks, 0);
			this.pnl.Controls.SetChildIndex (this.lblTitle, 0);
			this.pnl.Controls.SetChildIndex (this.chk0, 0);
			this.pnl.Controls.SetChildIndex (this.chk1, 0);
			this.pnl.Controls.SetChildIndex (this.chk2, 0);
			this.pnl.Controls.SetChildIndex (this.pnlLists, 0);
			this.pnl.Controls.SetChildIndex (this.opt0, 0);
			this.pnl.Controls.SetChildIndex (this.opt1, 0);
			this.pnl.Controls.SetChildIndex (this.opt2, 0);
			this.pnl.Controls.SetChildIndex (this.btnExport, 0);
			this.pnl.Controls.SetChildIndex (this.btnDummy, 0);
			this.pnl.Controls.SetChildIndex (this.pnl0, 0);
			this.pnl.Controls.SetChildIndex (this.pnl3, 0);
			this.pnl.Controls.SetChildIndex (this.pnl2, 0);
			this.pnl.Controls.SetChildIndex (this.pnl1, 0);
			this.pnl.Controls.SetChildIndex (this.pnl4, 0);
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.lblTitle.BackColor = Color.Transparent;
			this.lblTitle.Font = new Font ("Segoe UI", 21.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.ForeColor = Color.White;
			this.lblTitle.Location = new Point (12, 8);
			this.lblTitle.Margin = new Padding (4, 0, 4, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size (731, 42);
			this.lblTitle.TabIndex = 4;
			this.lblTitle.Text = "Title for Students";
			// 
			// pnlLists
			// 
			this.pnlLists.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));
			this.pnlLists.BackColor = Color.White;
			this.pnlLists.Controls.Add (this.lvu0);
			this.pnlLists.Controls.Add (this.btn2);
			this.pnlLists.Controls.Add (this.btn1);
			this.pnlLists.Controls.Add (this.btn0);
			this.pnlLists.Controls.Add (this.lvu2);
			this.pnlLists.Controls.Add (this.lstDate);
			this.pnlLists.Controls.Add (this.lvu1);
			this.pnlLists.Location = new Point (20, 108);
			this.pnlLists.Margin = new Padding (4, 5, 4, 5);
			this.pnlLists.Name = "pnlLists";
			this.pnlLists.Size = new Size (432, 526);
			this.pnlLists.TabIndex = 11;
			// 
			// lvu0
			// 
			this.lvu0.AllowSectionCollapsing = true;
			this.lvu0.BackColor = Color.WhiteSmoke;
			this.lvu0.CellColor = Color.Empty;
			this.lvu0.CellHighlightColor = Color.AliceBlue;
			this.lvu0.DatasetType = typeof (List<ListItem>);
			this.lvu0.Dock = DockStyle.Fill;
			this.lvu0.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lvu0.HeaderHighlightColor = Color.Empty;
			this.lvu0.Location = new Point (0, 0);
			this.lvu0.Margin = new Padding (6, 8, 6, 8);
			this.lvu0.Name = "lvu0";
			this.lvu0.SelectedColor = Color.FromArgb (80, 160, 250);
			this.lvu0.SelectedIndex = -1;
			this.lvu0.ShowRowsCount = false;
			this.lvu0.Size = new Size (432, 526);
			this.lvu0.TabIndex = 0;
			this.lvu0.TabStop = false;
			this.lvu0.Visible = false;
			// Header and row clicks on the class list go to ClassHeader_clicked and
			// ClassItem_clicked.
			this.lvu0.HeaderClicked += new HeaderClickDelegate (this.ClassHeader_clicked);
			this.lvu0.ItemClicked += new ItemClickDelegate (this.ClassItem_clicked);
			// 
			// btn2
			// 
			this.btn2.Appearance = Appearance.Button;
			this.btn2.BackColor = Color.LightGray;
			this.btn2.FlatStyle = FlatStyle.Flat;
			this.btn2.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btn2.ForeColor = Color.Black;
			// Index is the position in _filterButtons that chk_FilterChanged uses.
			this.btn2.Index = 2;
			this.btn2.Location = new Point (285, 8);
			this.btn2.Name = "btn2";
			this.btn2.Size = new Size (139, 36);
			this.btn2.TabIndex = 13;
			this.btn2.TabStop = false;
			this.btn2.Text = "{Whole School}";
			this.btn2.TextAlign = ContentAlignment.MiddleCenter;
			this.btn2.UseVisualStyleBackColor = false;
			this.btn2.Visible = false;
			this.btn2.CheckedChanged += new EventHandler (this.chk_FilterChanged);
			// 
			// btn1
			// 
			this.btn1.Appearance = Appearance.Button;
			this.btn1.BackColor = Color.LightGray;
			this.btn1.FlatStyle = FlatStyle.Flat;
			this.btn1.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btn1.ForeColor = Color.Black;
			this.btn1.Index = 1;
			this.btn1.Location = new Point (147, 8);
			this.btn1.Name = "btn1";
			this.btn1.Size = new Size (139, 36);
			this.btn1.TabIndex = 12;
			this.btn1.TabStop = false;
			this.btn1.Text = "{Year Level}";
			this.btn1.TextAlign = ContentAlignment.MiddleCenter;
			this.btn1.UseVisualStyleBackColor = false;
			this.btn1.Visible = false;
			this.btn1.CheckedChanged += new EventHandler (this.chk_FilterChanged);
			// 
			// btn0
			// 
			this.btn0.Appearance = Appearance.Button;
			this.btn0.BackColor = Color.DodgerBlue;
			// btn0 starts checked and disabled, matching _activeFilter 0 (my classes).
			this.btn0.Checked = true;
			this.btn0.CheckState = CheckState.Checked;
			this.btn0.Enabled = false;
			this.btn0.FlatStyle = FlatStyle.Flat;
			this.btn0.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.btn0.ForeColor = Color.Black;
			this.btn0.Index = 0;
			this.btn0.Location = new Point (9, 8);
			this.btn0.Name = "btn0";
			this.btn0.Size = new Size (139, 36);
			this.btn0.TabIndex = 11;
			this.btn0.TabStop = false;
			this.btn0.Text = "{My Classes}";
			this.btn0.TextAlign = ContentAlignment.MiddleCenter;
			this.btn0.UseVisualStyleBackColor = false;
			this.btn0.Visible = false;
			this.btn0.CheckedChanged += new EventHandler (this.chk_FilterChanged);
			// 
			// lvu2
			// 
			this.lvu2.AllowSectionCollapsing = true;
			this.lvu2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lvu2.BackColor = Color.WhiteSmoke;
			this.lvu2.CellColor = Color.Empty;
			this.lvu2.CellHighlightColor = Color.LightGoldenrodYellow;
			this.lvu2.DatasetType = typeof (List<ListItem>);
			this.lvu2.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lvu2.HeaderHighlightColor = Color.Empty;
			this.lvu2.Location = new Point (0, 52);
			this.lvu2.Margin = new Padding (6, 8, 6, 8);
			this.lvu2.Name = "lvu2";
			this.lvu2.SelectedColor = Color.DarkKhaki;
			this.lvu2.SelectedIndex = -1;
			this.lvu2.ShowRowsCount = false;
			this.lvu2.Size = new Size (432, 474);
			this.lvu2.TabIndex = 2;
			this.lvu2.TabStop = false;
			this.lvu2.Visible = false;
			this.lvu2.ItemClicked += new ItemClickDelegate (this.BehaviourItem_clicked);
			// 
			// lstDate
			// 
			this.lstDate.Font = new Font ("Segoe UI", 14.25F);
			this.lstDate.FormattingEnabled = true;
			this.lstDate.ItemHeight = 25;
			// LoadRollMarkingList clears these items and adds the single date of _rollDate.
			this.lstDate.Items.AddRange (new object[] {
				"Mon 27  October 2015",
				"Tue 28 October 2015",
				"Wed 29 October 2015",
				"Today",
				"Sat 31 October 2015"});
			this.lstDate.Location = new Point (0, 0);
			this.lstDate.Name = "lstDate";
			this.lstDate.Size = new Size (432, 179);
			this.lstDate.TabIndex = 3;
			this.lstDate.Visible = false;
			// 
			// lvu1
			// 
			this.lvu1.AllowSectionCollapsing = false;
			this.lvu1.BackColor = Color.WhiteSmoke;
			this.lvu1.CellColor = Color.Empty;
			this.lvu1.CellHighlightColor = Color.FromArgb (230, 230, 230);
			this.lvu1.DatasetType = typeof (List<ListItem>);
			this.lvu1.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lvu1.HeaderHighlightColor = Color.Empty;
			// lvu1 sits 200 pixels down, below lstDate, which is 179 high.
			this.lvu1.Location = new Point (0, 200);
			this.lvu1.Margin = new Padding (6, 8, 6, 8);
			this.lvu1.Name = "lvu1";
			this.lvu1.SelectedColor = Color.LightGray;
			this.lvu1.SelectedIndex = -1;
			this.lvu1.ShowRowsCount = false;
			this.lvu1.Size = new Size (432, 326);
			this.lvu1.TabIndex = 1;
			this.lvu1.TabStop = false;
			this.lvu1.Visible = false;
			this.lvu1.ItemClicked += new ItemClickDelegate (this.RollItem_clicked);
			// 
			// chk2
			// 
			this.chk2.Appearance = Appearance.Button;
			this.chk2.BackColor = Color.LightGray;
			this.chk2.FlatStyle = FlatStyle.Flat;
			this.chk2.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.chk2.ForeColor = Color.Black;
			this.chk2.Index = 2;
			this.chk2.Location = new Point (308, 56);
			this.chk2.Name = "chk2";
			this.chk2.Size = new Size (145, 44);
			this.chk2.TabIndex = 10;
			this.chk2.TabStop = false;
			this.chk2.Text = "{Behaviour}";
			this.chk2.TextAlign = ContentAlignment.MiddleCenter;
			this.chk2.UseVisualStyleBackColor = false;
			this.chk2.CheckedChanged += new EventHandler (this.chk_SectionChanged);
			// 
			// chk1
			// 
			this.chk1.Appearance = Appearance.Button;
			this.chk1.BackColor = Color.LightGray;
			this.chk1.FlatStyle = FlatStyle.Flat;
			this.chk1.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.chk1.ForeColor = Color.Black;
			// Index matches the section numbers used by _sections and _activeSection.
			this.chk1.Index = 1;
			this.chk1.Location = new Point (164, 56);
			this.chk1.Name = "chk1";
			this.chk1.Size = new Size (145, 44);
			this.chk1.TabIndex = 9;
			this.chk1.TabStop = false;
			this.chk1.Text = "{Roll}";
			this.chk1.TextAlign = ContentAlignment.MiddleCenter;
			this.chk1.UseVisualStyleBackColor = false;
			this.chk1.CheckedChanged += new EventHandler (this.chk_SectionChanged);
			// 
			// chk0
			// 
			this.chk0.Appearance = Appearance.Button;
			this.chk0.BackColor = Color.LightGray;
			// chk0 starts disabled; SwitchingIn checks it from code the first time the fragment is
			// shown.
			this.chk0.Enabled = false;
			this.chk0.FlatStyle = FlatStyle.Flat;
			this.chk0.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.chk0.ForeColor = Color.Black;
			this.chk0.Index = 0;
			this.chk0.Location = new Point (20, 56);
			this.chk0.Name = "chk0";
			this.chk0.Size = new Size (145, 44);
			this.chk0.TabIndex = 8;
			this.chk0.TabStop = false;
			this.chk0.Text = "{Classes}";
			this.chk0.TextAlign = ContentAlignment.MiddleCenter;
			this.chk0.UseVisualStyleBackColor = false;
			this.chk0.CheckedChanged += new EventHandler (this.chk_SectionChanged);
			// 
			// opt2
			// 
			this.opt2.Appearance = Appearance.Button;
			this.opt2.BackColor = Color.LightGray;
			this.opt2.FlatStyle = FlatStyle.Flat;
			this.opt2.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.opt2.ForeColor = Color.Black;
			this.opt2.Index = 2;
			this.opt2.Location = new Point (825, 56);
			this.opt2.Name = "opt2";
			this.opt2.Size = new Size (179, 44);
			this.opt2.TabIndex = 14;
			this.opt2.TabStop = false;
			this.opt2.Text = "{Workload}";
			this.opt2.TextAlign = ContentAlignment.MiddleCenter;
			this.opt2.UseVisualStyleBackColor = false;
			this.opt2.CheckedChanged += new EventHandler (this.chk_SubSectionChanged);
			// 
			// opt1
			// 
			this.opt1.Appearance = Appearance.Button;
			this.opt1.BackColor = Color.LightGray;
			this.opt1.FlatStyle = FlatStyle.Flat;
			this.opt1.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.opt1.ForeColor = Color.Black;
			this.opt1.Index = 1;
			this.opt1.Location = new Point (647, 56);
			this.opt1.Name = "opt1";
			this.opt1.Size = new Size (179, 44);
			this.opt1.TabIndex = 13;
			this.opt1.TabStop = false;
			this.opt1.Text = "{Details}";
			this.opt1.TextAlign = ContentAlignment.MiddleCenter;
			this.opt1.UseVisualStyleBackColor = false;
			this.opt1.CheckedChanged += new EventHandler (this.chk_SubSectionChanged);
			// 
			// opt0
			// 
			this.opt0.Appearance = Appearance.Button;
			this.opt0.BackColor = Color.LightGray;
			// opt0 starts disabled because comments (sub-section 0) is the first panel shown in
			// Classes.
			this.opt0.Enabled = false;
			this.opt0.FlatStyle = FlatStyle.Flat;
			this.opt0.Font = new Font ("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.opt0.ForeColor = Color.Black;
			this.opt0.Index = 0;
			this.opt0.Location = new Point (469, 56);
			this.opt0.Name = "opt0";
			this.opt0.Size = new Size (179, 44);
			this.opt0.TabIndex = 12;
			this.opt0.TabStop = false;
			this.opt0.Text = "{Comments}";
			this.opt0.TextAlign = ContentAlignment.MiddleCenter;
			this.opt0.UseVisualStyleBackColor = false;
			this.opt0.CheckedChanged += new EventHandler (this.chk_SubSectionChanged);
			// 
			// pnl0
			// 
			this.pnl0.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pnl0.BackColor = Color.White;
			this.pnl0.Controls.Add (this.txtComments);
			this.pnl0.Controls.Add (this.lblCommentName);
			this.pnl0.Controls.Add (this.btnCommentAdd);
			this.pnl0.Controls.Add (this.btnCommentEdit);
			this.pnl0.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			// pnl0 to pnl4 share this location and size and are stacked; ShowPanel and HideSection
			// keep one of them visible.
			this.pnl0.Location = new Point (469, 108);
			this.pnl0.Name = "pnl0";
			this.pnl0.Size = new Size (535, 526);
			this.pnl0.TabIndex = 15;
			this.pnl0.Visible = false;
			// 
			// txtComments
			// 
			this.txtComments.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.txtComments.Location = new Point (10, 52);
			this.txtComments.MinimumSize = new Size (20, 20);
			this.txtComments.Name = "txtComments";
			// The browser's own scroll bars are off; the page body sets overflow auto from
			// HTMLwrapper.
			this.txtComments.ScrollBarsEnabled = false;
			this.txtComments.Size = new Size (515, 464);
			this.txtComments.TabIndex = 22;
			// 
			// lblCommentName
			// 
			this.lblCommentName.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.lblCommentName.BackColor = Color.FromArgb (80, 160, 250);
			this.lblCommentName.Font = new Font ("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblCommentName.ForeColor = Color.Black;
			this.lblCommentName.Location = new Point (10, 10);
			this.lblCommentName.Name = "lblCommentName";
			this.lblCommentName.Size = new Size (437, 32);
			this.lblCommentName.TabIndex = 21;
			this.lblCommentName.Text = "{title}";
			this.lblCommentName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnCommentAdd
			// 
			this.btnCommentAdd.FlatAppearance.BorderSize = 0;
			this.btnCommentAdd.FlatStyle = FlatStyle.Flat;
			this.btnCommentAdd.Image = ((Image)(resources.GetObject ("btnCommentAdd.Image")));
			this.btnCommentAdd.Location = new Point (493, 7);
			this.btnCommentAdd.Name = "btnCommentAdd";
			this.btnCommentAdd.Size = new Size (38, 38);
			this.btnCommentAdd.TabIndex = 20;
			this.btnCommentAdd.UseVisualStyleBackColor = true;
			this.btnCommentAdd.Click += new EventHandler (this.btnCommentAdd_Click);
			// 
			// btnCommentEdit
			// 
			this.btnCommentEdit.FlatAppearance.BorderSize = 0;
			this.btnCommentEdit.FlatStyle = FlatStyle.Flat;
			this.btnCommentEdit.Image = ((Image)(resources.GetObject ("btnCommentEdit.Image")));
			this.btnCommentEdit.Location = new Point (451, 7);
			this.btnCommentEdit.Name = "btnCommentEdit";
			this.btnCommentEdit.Size = new Size (38, 38);
			this.btnCommentEdit.TabIndex = 19;
			this.btnCommentEdit.UseVisualStyleBackColor = true;
			this.btnCommentEdit.Visible = false;
			this.btnCommentEdit.Click += new EventHandler (this.btnCommentEdit_Click);
			// 
			// pnl1
			// 
			this.pnl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pnl1.BackColor = Color.White;
			this.pnl1.Controls.Add (this.lvuGuardians);
			this.pnl1.Controls.Add (this.datEmailAddress);
			this.pnl1.Controls.Add (this.datBloodType);
			this.pnl1.Controls.Add (this.lblBloodType);
			this.pnl1.Controls.Add (this.lblGuardians);
			this.pnl1.Controls.Add (this.imgAllergies);
			this.pnl1.Controls.Add (this.pnlMedical);
			this.pnl1.Controls.Add (this.datAddress);
			this.pnl1.Controls.Add (this.lblAddress);
			this.pnl1.Controls.Add (this.datTutorGroup);
			this.pnl1.Controls.Add (this.lblTutorGroup);
			this.pnl1.Controls.Add (this.datHouse);
			this.pnl1.Controls.Add (this.lblHouse);
			this.pnl1.Controls.Add (this.datClass);
			this.pnl1.Controls.Add (this.lblClass);
			this.pnl1.Controls.Add (this.datStudentID);
			this.pnl1.Controls.Add (this.lblStudentID);
			this.pnl1.Controls.Add (this.pnlPhoto);
			this.pnl1.Controls.Add (this.pnlStudentName);
			this.pnl1.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.pnl1.Location = new Point (469, 108);
			this.pnl1.Name = "pnl1";
			this.pnl1.Size = new Size (535, 526);
			this.pnl1.TabIndex = 16;
			this.pnl1.Visible = false;
			// 
			// lvuGuardians
			// 
			this.lvuGuardians.AllowSectionCollapsing = false;
			this.lvuGuardians.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lvuGuardians.BackColor = Color.WhiteSmoke;
			this.lvuGuardians.BorderStyle = BorderStyle.FixedSingle;
			this.lvuGuardians.CellColor = Color.Empty;
			this.lvuGuardians.CellHighlightColor = Color.Empty;
			this.lvuGuardians.DatasetType = typeof (List<ListItem>);
			this.lvuGuardians.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lvuGuardians.HeaderHighlightColor = Color.Empty;
			this.lvuGuardians.Location = new Point (20, 367);
			this.lvuGuardians.Margin = new Padding (4, 5, 4, 5);
			this.lvuGuardians.Name = "lvuGuardians";
			this.lvuGuardians.SelectedColor = Color.Empty;
			this.lvuGuardians.SelectedIndex = -1;
			this.lvuGuardians.ShowRowsCount = false;
			this.lvuGuardians.Size = new Size (505, 149);
			this.lvuGuardians.TabIndex = 43;
			this.lvuGuardians.ItemClicked += new ItemClickDelegate (this.GuardianItem_clicked);
			// 
			// datEmailAddress
			// 
			this.datEmailAddress.ForeColor = Color.Blue;
			this.datEmailAddress.Location = new Point (190, 235);
			this.datEmailAddress.Name = "datEmailAddress";
			this.datEmailAddress.Size = new Size (340, 22);
			this.datEmailAddress.TabIndex = 42;
			this.datEmailAddress.Text = "student@school.example";
			this.datEmailAddress.TextAlign = ContentAlignment.MiddleRight;
			// 
			// datBloodType
			// 
			this.datBloodType.ForeColor = Color.Black;
			this.datBloodType.Location = new Point (136, 235);
			this.datBloodType.Name = "datBloodType";
			this.datBloodType.Size = new Size (61, 22);
			this.datBloodType.TabIndex = 41;
			this.datBloodType.Text = "{A+}";
			this.datBloodType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblBloodType
			// 
			this.lblBloodType.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblBloodType.Location = new Point (33, 235);
			this.lblBloodType.Name = "lblBloodType";
			this.lblBloodType.Size = new Size (108, 22);
			this.lblBloodType.TabIndex = 40;
			this.lblBloodType.Text = "{BloodType}";
			this.lblBloodType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblGuardians
			// 
			this.lblGuardians.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblGuardians.Location = new Point (16, 340);
			this.lblGuardians.Name = "lblGuardians";
			this.lblGuardians.Size = new Size (180, 22);
			this.lblGuardians.TabIndex = 39;
			this.lblGuardians.Text = "{Parent/Guardian}";
			this.lblGuardians.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// imgAllergies
			// 
			this.imgAllergies.Image = Properties.Resources.allergies;
			this.imgAllergies.Location = new Point (8, 248);
			this.imgAllergies.Name = "imgAllergies";
			this.imgAllergies.Size = new Size (24, 24);
			this.imgAllergies.TabIndex = 36;
			this.imgAllergies.TabStop = false;
			// 
			// pnlMedical
			// 
			this.pnlMedical.BorderStyle = BorderStyle.FixedSingle;
			this.pnlMedical.Controls.Add (this.datAllergies);
			this.pnlMedical.Controls.Add (this.lblAllergies);
			this.pnlMedical.Location = new Point (20, 260);
			this.pnlMedical.Name = "pnlMedical";
			this.pnlMedical.Size = new Size (505, 74);
			this.pnlMedical.TabIndex = 37;
			// 
			// datAllergies
			// 
			this.datAllergies.BorderStyle = BorderStyle.None;
			this.datAllergies.Location = new Point (114, 3);
			this.datAllergies.Multiline = true;
			this.datAllergies.Name = "datAllergies";
			this.datAllergies.Size = new Size (386, 66);
			this.datAllergies.TabIndex = 0;
			this.datAllergies.Text = "one\r\ntwo\r\nthree\r\n";
			// 
			// lblAllergies
			// 
			this.lblAllergies.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblAllergies.Location = new Point (13, 3);
			this.lblAllergies.Name = "lblAllergies";
			this.lblAllergies.Size = new Size (90, 22);
			this.lblAllergies.TabIndex = 29;
			this.lblAllergies.Text = "{Allergies}";
			this.lblAllergies.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// datAddress
			// 
			this.datAddress.ForeColor = Color.Black;
			this.datAddress.Location = new Point (275, 150);
			this.datAddress.Name = "datAddress";
			this.datAddress.Size = new Size (250, 85);
			this.datAddress.TabIndex = 35;
			this.datAddress.Text = "123 Main Rd\r\nLocation\r\nCountry\r\n555 1234\r\n";
			// 
			// lblAddress
			// 
			this.lblAddress.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblAddress.Location = new Point (160, 150);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new Size (110, 22);
			this.lblAddress.TabIndex = 34;
			this.lblAddress.Text = "{Address}";
			this.lblAddress.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// datTutorGroup
			// 
			this.datTutorGroup.ForeColor = Color.Black;
			this.datTutorGroup.Location = new Point (275, 120);
			this.datTutorGroup.Name = "datTutorGroup";
			this.datTutorGroup.Size = new Size (172, 22);
			this.datTutorGroup.TabIndex = 33;
			this.datTutorGroup.Text = "{Stars}";
			this.datTutorGroup.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblTutorGroup
			// 
			this.lblTutorGroup.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblTutorGroup.Location = new Point (160, 120);
			this.lblTutorGroup.Name = "lblTutorGroup";
			this.lblTutorGroup.Size = new Size (110, 22);
			this.lblTutorGroup.TabIndex = 32;
			this.lblTutorGroup.Text = "{Tutor Group}";
			this.lblTutorGroup.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// datHouse
			// 
			this.datHouse.ForeColor = Color.Black;
			this.datHouse.Location = new Point (275, 95);
			this.datHouse.Name = "datHouse";
			this.datHouse.Size = new Size (172, 22);
			this.datHouse.TabIndex = 31;
			this.datHouse.Text = "{Newton}";
			this.datHouse.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblHouse
			// 
			this.lblHouse.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblHouse.Location = new Point (160, 95);
			this.lblHouse.Name = "lblHouse";
			this.lblHouse.Size = new Size (100, 22);
			this.lblHouse.TabIndex = 30;
			this.lblHouse.Text = "{House}";
			this.lblHouse.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// datClass
			// 
			this.datClass.ForeColor = Color.Black;
			this.datClass.Location = new Point (275, 70);
			this.datClass.Name = "datClass";
			this.datClass.Size = new Size (172, 22);
			this.datClass.TabIndex = 29;
			this.datClass.Text = "{7C}";
			this.datClass.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblClass
			// 
			this.lblClass.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblClass.Location = new Point (160, 70);
			this.lblClass.Name = "lblClass";
			this.lblClass.Size = new Size (100, 22);
			this.lblClass.TabIndex = 28;
			this.lblClass.Text = "{Class}";
			this.lblClass.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// datStudentID
			// 
			this.datStudentID.ForeColor = Color.Black;
			this.datStudentID.Location = new Point (275, 45);
			this.datStudentID.Name = "datStudentID";
			this.datStudentID.Size = new Size (172, 22);
			this.datStudentID.TabIndex = 27;
			this.datStudentID.Text = "{999}";
			this.datStudentID.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblStudentID
			// 
			this.lblStudentID.ForeColor = Color.FromArgb (54, 121, 179);
			this.lblStudentID.Location = new Point (160, 45);
			this.lblStudentID.Name = "lblStudentID";
			this.lblStudentID.Size = new Size (100, 22);
			this.lblStudentID.TabIndex = 26;
			this.lblStudentID.Text = "{Student ID}";
			this.lblStudentID.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// pnlPhoto
			// 
			this.pnlPhoto.BackColor = Color.Transparent;
			this.pnlPhoto.Controls.Add (this.imgStudent);
			this.pnlPhoto.Controls.Add (this.pnlPhotoCorner);
			this.pnlPhoto.Controls.Add (this.pnlShadowRight);
			this.pnlPhoto.Controls.Add (this.pnlShadowBottom);
			this.pnlPhoto.Location = new Point (20, 20);
			this.pnlPhoto.Name = "pnlPhoto";
			this.pnlPhoto.Size = new Size (126, 166);
			this.pnlPhoto.TabIndex = 23;
			// 
			// imgStudent
			// 
			this.imgStudent.BorderStyle = BorderStyle.FixedSingle;
			this.imgStudent.Image = ((Image)(resources.GetObject ("imgStudent.Image")));
			this.imgStudent.Location = new Point (0, 0);
			this.imgStudent.Name = "imgStudent";
			this.imgStudent.Size = new Size (120, 160);
			this.imgStudent.TabIndex = 3;
			this.imgStudent.TabStop = false;
			// 
			// pnlPhotoCorner
			// 
			this.pnlPhotoCorner.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.pnlPhotoCorner.BackColor = Color.FromArgb (80, 160, 250);
			this.pnlPhotoCorner.Location = new Point (120, 0);
			this.pnlPhotoCorner.Name = "pnlPhotoCorner";
			this.pnlPhotoCorner.Size = new Size (6, 6);
			this.pnlPhotoCorner.TabIndex = 2;
			// 
			// pnlShadowRight
			// 
			this.pnlShadowRight.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
			this.pnlShadowRight.BackColor = Color.DarkGray;
			this.pnlShadowRight.Location = new Point (122, 6);
			this.pnlShadowRight.Name = "pnlShadowRight";
			this.pnlShadowRight.Size = new Size (6, 156);
			this.pnlShadowRight.TabIndex = 1;
			// 
			// pnlShadowBottom
			// 
			this.pnlShadowBottom.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pnlShadowBottom.BackColor = Color.DarkGray;
			this.pnlShadowBottom.Location = new Point (6, 162);
			this.pnlShadowBottom.Name = "pnlShadowBottom";
			this.pnlShadowBottom.Size = new Size (120, 4);
			this.pnlShadowBottom.TabIndex = 0;
			// 
			// pnlStudentName
			// 
			this.pnlStudentName.BackColor = Color.FromArgb (80, 160, 250);
			this.pnlStudentName.Controls.Add (this.lblStudentName);
			this.pnlStudentName.Location = new Point (10, 10);
			this.pnlStudentName.Name = "pnlStudentName";
			this.pnlStudentName.Size = new Size (515, 32);
			this.pnlStudentName.TabIndex = 24;
			// 
			// lblStudentName
			// 
			this.lblStudentName.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.lblStudentName.BackColor = Color.Transparent;
			this.lblStudentName.Font = new Font ("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblStudentName.ForeColor = Color.White;
			this.lblStudentName.Location = new Point (150, 2);
			this.lblStudentName.Name = "lblStudentName";
			this.lblStudentName.Size = new Size (360, 26);
			this.lblStudentName.TabIndex = 22;
			this.lblStudentName.Text = "{title}";
			this.lblStudentName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// pnl2
			// 
			this.pnl2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pnl2.BackColor = Color.White;
			this.pnl2.Controls.Add (this.lvuWorkload);
			this.pnl2.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.pnl2.Location = new Point (469, 108);
			this.pnl2.Name = "pnl2";
			this.pnl2.Size = new Size (535, 526);
			this.pnl2.TabIndex = 17;
			this.pnl2.Visible = false;
			// 
			// lvuWorkload
			// 
			this.lvuWorkload.AllowSectionCollapsing = true;
			this.lvuWorkload.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lvuWorkload.BackColor = Color.WhiteSmoke;
			this.lvuWorkload.CellColor = Color.Empty;
			this.lvuWorkload.CellHighlightColor = Color.FromArgb (235, 235, 235);
			// Each data set in this list is a List<Workload>, as PopulateWorkload adds.
			this.lvuWorkload.DatasetType = typeof (List<Workload>);
			this.lvuWorkload.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lvuWorkload.HeaderHighlightColor = Color.Empty;
			this.lvuWorkload.Location = new Point (10, 10);
			this.lvuWorkload.Margin = new Padding (4, 5, 4, 5);
			this.lvuWorkload.Name = "lvuWorkload";
			this.lvuWorkload.SelectedColor = Color.Empty;
			this.lvuWorkload.SelectedIndex = -1;
			// Only the workload list shows row counts in its headers.
			this.lvuWorkload.ShowRowsCount = true;
			this.lvuWorkload.Size = new Size (515, 506);
			this.lvuWorkload.TabIndex = 0;
			this.lvuWorkload.HeaderClicked += new HeaderClickDelegate (this.WorkloadHeader_clicked);
			this.lvuWorkload.ItemClicked += new ItemClickDelegate (this.WorkloadItem_clicked);
			// 
			// btnExport
			// 
			this.btnExport.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnExport.BackColor = Color.LightGray;
			this.btnExport.FlatStyle = FlatStyle.Flat;
			this.btnExport.Font = new Font ("Segoe UI", 12F);
			this.btnExport.ForeColor = Color.Black;
			this.btnExport.Image = Properties.Resources.export6;
			this.btnExport.ImageAlign = ContentAlignment.TopCenter;
			this.btnExport.Location = new Point (882, 10);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new Size (121, 35);
			this.btnExport.TabIndex = 27;
			this.btnExport.Text = "{Export}";
			this.btnExport.TextAlign = ContentAlignment.MiddleLeft;
			this.btnExport.TextImageRelation = TextImageRelation.TextBeforeImage;
			this.btnExport.UseVisualStyleBackColor = false;
			this.btnExport.Click += new EventHandler (this.btnExport_Click);
			// 
			// btnDummy
			// 
			this.btnDummy.Location = new Point (-65, 0);
			this.btnDummy.Name = "btnDummy";
			this.btnDummy.Size = new Size (50, 35);
			this.btnDummy.TabIndex = 28;
			this.btnDummy.TabStop = false;
			this.btnDummy.UseVisualStyleBackColor = true;
			// 
			// pnl3
			// 
			this.pnl3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pnl3.BackColor = Color.White;
			this.pnl3.Controls.Add (this.btnRollDone);
			this.pnl3.Controls.Add (this.btnRollCancel);
			this.pnl3.Controls.Add (this.btnRollAmend);
			this.pnl3.Controls.Add (this.btnRollTick);
			this.pnl3.Controls.Add (this.btnRollMark);
			this.pnl3.Controls.Add (this.lblRollMarkingTitle);
			this.pnl3.Location = new Point (469, 108);
			this.pnl3.Name = "pnl3";
			this.pnl3.Size = new Size (535, 526);
			this.pnl3.TabIndex = 29;
			this.pnl3.Visible = false;
			// 
			// btnRollDone
			// 
			this.btnRollDone.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnRollDone.BackColor = Color.DodgerBlue;
			this.btnRollDone.FlatStyle = FlatStyle.Flat;
			this.btnRollDone.Font = new Font ("Segoe UI", 12F);
			this.btnRollDone.ForeColor = Color.White;
			// Done and Amend both end at the right edge (x = 525); ShowRollButtons shows Done only
			// while marking and Amend only while not.
			this.btnRollDone.Location = new Point (435, 483);
			this.btnRollDone.Name = "btnRollDone";
			this.btnRollDone.Size = new Size (90, 33);
			this.btnRollDone.TabIndex = 29;
			this.btnRollDone.Text = "{Done}";
			this.btnRollDone.UseVisualStyleBackColor = false;
			this.btnRollDone.Visible = false;
			this.btnRollDone.Click += new EventHandler (this.btnRollDone_Click);
			// 
			// btnRollCancel
			// 
			this.btnRollCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnRollCancel.BackColor = Color.Red;
			this.btnRollCancel.FlatStyle = FlatStyle.Flat;
			this.btnRollCancel.Font = new Font ("Segoe UI", 12F);
			this.btnRollCancel.ForeColor = Color.White;
			// Cancel shares Mark's location; ShowRollButtons shows Cancel only while marking and
			// Mark only while not.
			this.btnRollCancel.Location = new Point (10, 483);
			this.btnRollCancel.Name = "btnRollCancel";
			this.btnRollCancel.Size = new Size (90, 33);
			this.btnRollCancel.TabIndex = 28;
			this.btnRollCancel.Text = "{Cancel}";
			this.btnRollCancel.UseVisualStyleBackColor = false;
			this.btnRollCancel.Visible = false;
			this.btnRollCancel.Click += new EventHandler (this.btnRollCancel_Click);
			// 
			// btnRollAmend
			// 
			this.btnRollAmend.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnRollAmend.BackColor = Color.Silver;
			this.btnRollAmend.FlatStyle = FlatStyle.Flat;
			this.btnRollAmend.Font = new Font ("Segoe UI", 12F);
			this.btnRollAmend.ForeColor = Color.Black;
			this.btnRollAmend.Location = new Point (387, 483);
			this.btnRollAmend.Name = "btnRollAmend";
			this.btnRollAmend.Size = new Size (138, 33);
			this.btnRollAmend.TabIndex = 27;
			this.btnRollAmend.Text = "{Amend}";
			this.btnRollAmend.UseVisualStyleBackColor = false;
			this.btnRollAmend.Visible = false;
			this.btnRollAmend.Click += new EventHandler (this.btnRollAmend_Click);
			// 
			// btnRollTick
			// 
			this.btnRollTick.Anchor = AnchorStyles.Bottom;
			this.btnRollTick.BackColor = Color.Silver;
			this.btnRollTick.FlatStyle = FlatStyle.Flat;
			this.btnRollTick.Font = new Font ("Segoe UI", 12F);
			this.btnRollTick.ForeColor = Color.Black;
			this.btnRollTick.Location = new Point (203, 483);
			this.btnRollTick.Name = "btnRollTick";
			this.btnRollTick.Size = new Size (138, 33);
			this.btnRollTick.TabIndex = 26;
			this.btnRollTick.Text = "{Untick All}";
			this.btnRollTick.UseVisualStyleBackColor = false;
			this.btnRollTick.Visible = false;
			this.btnRollTick.Click += new EventHandler (this.btnRollTick_Click);
			// 
			// btnRollMark
			// 
			this.btnRollMark.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnRollMark.BackColor = Color.Green;
			this.btnRollMark.FlatStyle = FlatStyle.Flat;
			this.btnRollMark.Font = new Font ("Segoe UI", 12F);
			this.btnRollMark.ForeColor = Color.White;
			this.btnRollMark.Location = new Point (10, 483);
			this.btnRollMark.Name = "btnRollMark";
			this.btnRollMark.Size = new Size (138, 33);
			this.btnRollMark.TabIndex = 25;
			this.btnRollMark.Text = "{MarkTheRoll}";
			this.btnRollMark.UseVisualStyleBackColor = false;
			// Mark starts visible, but LoadRollMarkingList calls ShowRollButtons before pnl3 is
			// first shown, and with no roll loaded that hides it.
			this.btnRollMark.Click += new EventHandler (this.btnRollMark_Click);
			// 
			// lblRollMarkingTitle
			// 
			this.lblRollMarkingTitle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.lblRollMarkingTitle.BackColor = Color.DarkGray;
			this.lblRollMarkingTitle.Font = new Font ("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblRollMarkingTitle.ForeColor = Color.White;
			this.lblRollMarkingTitle.Location = new Point (10, 10);
			this.lblRollMarkingTitle.Name = "lblRollMarkingTitle";
			this.lblRollMarkingTitle.Size = new Size (515, 32);
			this.lblRollMarkingTitle.TabIndex = 24;
			this.lblRollMarkingTitle.Text = "{title}";
			this.lblRollMarkingTitle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// pnl4
			// 
			this.pnl4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pnl4.BackColor = Color.White;
			this.pnl4.Controls.Add (this.btnTrash);
			this.pnl4.Controls.Add (this.btnBehaviourAdd);
			this.pnl4.Controls.Add (this.lvuBehaviour);
			this.pnl4.Controls.Add (this.lblBehaviourTitle);
			this.pnl4.Location = new Point (469, 108);
			this.pnl4.Name = "pnl4";
			this.pnl4.Size = new Size (535, 526);
			this.pnl4.TabIndex = 30;
			this.pnl4.Visible = false;
			// 
			// btnBehaviourAdd
			// 
			this.btnBehaviourAdd.FlatAppearance.BorderSize = 0;
			this.btnBehaviourAdd.FlatStyle = FlatStyle.Flat;
			this.btnBehaviourAdd.Image = ((Image)(resources.GetObject ("btnBehaviourAdd.Image")));
			this.btnBehaviourAdd.Location = new Point (491, 7);
			this.btnBehaviourAdd.Name = "btnBehaviourAdd";
			this.btnBehaviourAdd.Size = new Size (38, 38);
			this.btnBehaviourAdd.TabIndex = 26;
			this.btnBehaviourAdd.UseVisualStyleBackColor = true;
			this.btnBehaviourAdd.Click += new EventHandler (this.btnBehaviourAdd_Click);
			// 
			// lvuBehaviour
			// 
			this.lvuBehaviour.AllowSectionCollapsing = false;
			this.lvuBehaviour.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lvuBehaviour.BackColor = Color.WhiteSmoke;
			this.lvuBehaviour.CellColor = Color.Empty;
			this.lvuBehaviour.CellHighlightColor = Color.White;
			this.lvuBehaviour.DatasetType = typeof (List<ListItem>);
			this.lvuBehaviour.Font = new Font ("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lvuBehaviour.HeaderHighlightColor = Color.Empty;
			this.lvuBehaviour.Location = new Point (10, 50);
			this.lvuBehaviour.Margin = new Padding (6, 8, 6, 8);
			this.lvuBehaviour.Name = "lvuBehaviour";
			this.lvuBehaviour.SelectedColor = Color.White;
			this.lvuBehaviour.SelectedIndex = -1;
			this.lvuBehaviour.ShowRowsCount = false;
			this.lvuBehaviour.Size = new Size (515, 466);
			this.lvuBehaviour.TabIndex = 25;
			this.lvuBehaviour.TabStop = false;
			this.lvuBehaviour.Visible = false;
			this.lvuBehaviour.ItemClicked += new ItemClickDelegate (this.behaviourItem_clicked);
			// 
			// lblBehaviourTitle
			// 
			this.lblBehaviourTitle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.lblBehaviourTitle.BackColor = Color.DarkKhaki;
			this.lblBehaviourTitle.Font = new Font ("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblBehaviourTitle.ForeColor = Color.Black;
			this.lblBehaviourTitle.Location = new Point (10, 10);
			this.lblBehaviourTitle.Name = "lblBehaviourTitle";
			this.lblBehaviourTitle.Size = new Size (435, 32);
			this.lblBehaviourTitle.TabIndex = 24;
			this.lblBehaviourTitle.Text = "{title}";
			this.lblBehaviourTitle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnTrash
			// 
			this.btnTrash.Enabled = false;
			this.btnTrash.FlatAppearance.BorderSize = 0;
			this.btnTrash.FlatStyle = FlatStyle.Flat;
			this.btnTrash.Image = Properties.Resources.trash_blue;
			this.btnTrash.Location = new Point (451, 7);
			this.btnTrash.Margin = new Padding (4, 5, 4, 5);
			this.btnTrash.Name = "btnTrash";
			this.btnTrash.Size = new Size (38, 38);
			this.btnTrash.TabIndex = 27;
			this.btnTrash.UseVisualStyleBackColor = true;
			this.btnTrash.Click += new EventHandler (this.btnTrash_Click);
			// 
			// fragStudents
			// 
			this.AutoScaleDimensions = new SizeF (9F, 21F);
			this.ClientSize = new Size (1024, 648);
			this.Margin = new Padding (9, 13, 9, 13);
			this.Name = "fragStudents";
			this.pnl.ResumeLayout (false);
			this.pnlLists.ResumeLayout (false);
			this.pnl0.ResumeLayout (false);
			this.pnl1.ResumeLayout (false);
			((ISupportInitialize)(this.imgAllergies)).EndInit ();
			this.pnlMedical.ResumeLayout (false);
			// pnlMedical lays out its children once layout resumes.
			this.pnlMedical.PerformLayout ();
			this.pnlPhoto.ResumeLayout (false);
			((ISupportInitialize)(this.imgStudent)).EndInit ();
			this.pnlStudentName.ResumeLayout (false);
			this.pnl2.ResumeLayout (false);
			this.pnl3.ResumeLayout (false);
			this.pnl4.ResumeLayout (false);
			this.ResumeLayout (false);
			}

		// --- Hidden members
		public enum StudentsSubSection
			{
			/// <summary>
			/// The values 0, 1 and 2 match opt0–opt2's Index and pnl0–pnl2, which ShowPanel relies
			/// on when comparing them with _activeSubSection.
			/// </summary>
			Comments,
			Details,
			Workload
			}
		}
	}
