// Makes ixneVio.db3 in the current folder by the calls of ixneVio.Configure /CmdMode:New /DbTyp:SQLite (CommandMode):
// the file, the schema by the Updater from DbSchema.sqlite.SQL, node System and user Admin/Password with its rights.
using ixneVio.Data;
var cs = "Data Source=ixneVio.db3;New=True;Compress=False;Version=3;";
var ad = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";
new Finisar.SQLite.SQLiteConnection(cs).Open();
cs = cs.Replace("New=True", "New=False");
new Quavito.Eva.Patch.Updater(ad, cs, "DbSchema.sqlite.SQL").Update();
var app = (Application)new Quavito.Eva.Core.ApplicationSpace(cs, "CommandConfigurator", ad).GetApplication(typeof(Application));
var t = app.WriteTransaction();
var n = (Node)app.CreateInstance(typeof(Node)); n.Name = "System";
var u = (User)app.CreateInstance(typeof(User)); u.Name = "Admin"; u.Node = n; u.Password = "Password";
var r = (AccessRight)app.CreateInstance(typeof(AccessRight)); r.User = u; r.Node = n;
r.CanCreateNodes = r.CanCreateUsers = r.CanCreateJobs = r.CanEditJobs = true;
t.Commit(); app.Logout();
