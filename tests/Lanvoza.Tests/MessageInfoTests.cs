/*
 * Drives the main window's message button through the message dialog and the class picker, then
 * checks the single Note queued for upload, and checks that a reply starts parent-only. A theory
 * fills Info or Help groups and items and checks the tree frmInfoList builds from them and what
 * clicks on a group and an item do. Each test works on a TestDb, so MessageBoard uses a fresh
 * temporary folder that is removed on dispose. Rows come in through TestDb.Import, the same path
 * rows from a server answer take.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Popups;
using Xunit;
using static Lanvoza.Tests.Ui;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Message to others (main window, frmMessageToOthers, frmClassPicker) and the Info/Help tree
    /// (frmInfoList).
    /// </summary>
    public class MessageInfoTests
    {
        [Fact]
        public void MessageToTwoStudentsOfAClassIsSavedForUpload()
        {
            using (var db = new TestDb())
            {
                // No server is involved: the user database for school TEST, user 1, is created and
                // opened directly.
                db.OpenUserDatabase();
                TestDb.Import("{ObjectName:'School',ACTION:'A',ID:1,AllowTeacherMessages:true}");
                TestDb.Import("{ObjectName:'Class',ACTION:'A',ID:11,ClassCode:'7MA',ClassName:'Year 7 Maths'}");
                // Each entry is "ID,'First','Last'": f[0] is the ID, used as both the Student ID
                // and the StudentClasses ID, and f[1] and f[2] go into the JSON with their quotes.
                // Every student is put in class 11.
                string[] students = { "1,'Oliver','Smith'", "2,'Amelia','Smith'", "3,'Noah','Patel'" };
                foreach (string s in students)
                {
                    string[] f = s.Split(',');
                    TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:" + f[0] + ",FirstName:" + f[1] + ",LastName:" + f[2] + "}");
                    TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:" + f[0] + ",StudentID:" + f[0] + ",ClassID:11}");
                }

                // The window is shown and the message queue pumped so its load handlers have run
                // before the button is pressed.
                using (var main = new frmMain())
                {
                    main.Show();
                    Application.DoEvents();

                    // The title first, then the recipients: Done must follow the pick.
                    int classLists = 0;
                    // The five steps answer the dialogs in the order they come to the top. The
                    // message dialog comes first. Then the picker: a class and a student are
                    // clicked. Then the message dialog again, which reopens the picker through
                    // Open. Then the picker a second time. Then the message dialog, closed with
                    // Done. Answer fails unless all five ran.
                    Answer(() => Press(main, "btnMessage"),
                        f =>
                        {
                            Find<miEditText>(f, "txtSubject").Text = "Trip on Friday";
                            Open("datRecipient")(f);
                        },
                        picker =>
                        {
                            // Picking the class ticks its students. Clicking row 0 unticks student
                            // 3, which leaves IDs 1 and 2, as the ForStudents check below expects.
                            Click(Find<miList>(picker, "lvuClasses").Cell(0, 0));
                            // by last name: Noah Patel is row 0, and is unticked
                            Click(Find<miList>(picker, "lvuStudents").Cell(0, 0));
                            CloseWith()(picker);
                        },
                        Open("datRecipient"),
                        // opened again on the class picked: its class is listed once
                        picker =>
                        {
                            // Reopened after the pick, the picker must hold exactly one class
                            // list; this is asserted after the dialogs close.
                            classLists = Find<miList>(picker, "lvuClasses").DataSets.Count;
                            CloseWith()(picker);
                        },
                        CloseWith());

                    // Single throws unless exactly one row is waiting for upload, so a second
                    // saved note would also fail the test.
                    Note note = (Note)Note.AllDataForUpload().Single();
                    Assert.Equal(1, classLists);
                    Assert.Equal("Trip on Friday", note.Title);
                    Assert.Equal(11, note.ClassID);
                    // ForStudents holds comma-separated IDs; sorting them makes the check
                    // independent of the order they were saved in.
                    Assert.Equal(new[] { "1", "2" }, note.ForStudents.Split(',').OrderBy(id => id));
                    main.Close();
                }

                // a reply starts parent-only, as its toggle shows
                var reply = new Note();
                reply.LoadNew();
                // An empty control list is enough to build the form here; IsParentOnly is read
                // only after Show has run the form's load.
                using (var frm = new frmMessageToOthers(new List<Control>()) { Note = reply, IsReply = true })
                {
                    frm.Show();
                    Assert.True(reply.IsParentOnly);
                }
            }
        }

        /// <summary>
        /// Runs once for each type. The object names come from the enum name, so the rows are
        /// InfoGroup and InfoList, or HelpGroup and HelpList.
        /// </summary>
        [Theory]
        [InlineData(WebType.Info)]
        [InlineData(WebType.Help)]
        public void TreeListsTheSchoolsGroupsAndItems(WebType infoType)
        {
            using (var db = new TestDb())
            {
                db.OpenUserDatabase();
                string name = infoType.ToString();
                // Group 1 is the top group, and item 1 belongs to it. Group 2 holds item 2.
                TestDb.Import("{ObjectName:'" + name + "Group',ACTION:'A',ID:1,GroupName:'School',Sequence:1,IsTopGroup:true}");
                TestDb.Import("{ObjectName:'" + name + "Group',ACTION:'A',ID:2,GroupName:'Policies',Sequence:2}");
                TestDb.Import("{ObjectName:'" + name + "List',ACTION:'A',ID:1,ContentType:1,Caption:'Website',URL:'https://www.example.org/',Sequence:1,GroupID:1}");
                TestDb.Import("{ObjectName:'" + name + "List',ACTION:'A',ID:2,ContentType:1,Caption:'Rules',URL:'https://www.example.org/rules',Sequence:1,GroupID:2}");

                using (var frm = new frmInfoList { InfoType = infoType })
                {
                    frm.Show();
                    var tvu = Find<TreeView>(frm, "tvu");
                    // The top group becomes the only root node. Its children are its own item
                    // first, then the other group, whose text ends in "  >".
                    TreeNode root = tvu.Nodes.Cast<TreeNode>().Single();
                    Assert.Equal("School", root.Text);
                    Assert.Equal(new[] { "Website", "Policies  >" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    TreeNode group = root.Nodes[1];
                    Assert.Equal("Rules", group.Nodes.Cast<TreeNode>().Single().Text);

                    // a group opens on a click; its item is picked
                    MethodInfo click = typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                    // OnNodeMouseClick is protected, so it is invoked through reflection to raise
                    // NodeMouseClick as a mouse would. The first click, on the group, only expands
                    // it.
                    click.Invoke(tvu, new object[] { new TreeNodeMouseClickEventArgs(group, MouseButtons.Left, 1, 0, 0) });
                    Assert.True(group.IsExpanded);
                    click.Invoke(tvu, new object[] { new TreeNodeMouseClickEventArgs(group.Nodes[0], MouseButtons.Left, 1, 0, 0) });
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                    // The item clicked has ID 2. ID 2 is also the group's ID, but the form closed
                    // only on the item click, with OK.
                    Assert.Equal(2, frm.ID);
                }
            }
        }
    }
}
