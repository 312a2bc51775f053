using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// What the page tests share: the program's own MainWindow on a UI thread, logged in through its login
/// page behind the software-key check (the test sets what a verified key sets, after the check has run),
/// pages opened from the menu as a user's click opens them, and every message box answered and recorded.
/// </summary>
public static class PageKit
{
	public static MainWindow Window;
	/// <summary>The texts of the message boxes shown during the last Run, in order.</summary>
	public static List<string> Messages = new List<string>();
	/// <summary>Which button a message box gets, given its text: "OK", "Yes", "No" or "Cancel".</summary>
	public static Func<string, string> Reply = text => "OK";
	/// <summary>A modal window that is not a message box: handle it and return true, or false to close it.</summary>
	public static Func<Form, bool> Answer = form => false;

	/// <summary>
	/// Runs body on an STA thread with a new MainWindow logged in as TIS / ADMIN (or the given company
	/// and user); the window is disposed after body. Returns the message box texts.
	/// </summary>
	public static List<string> Run(Action body, string company = "TIS", string user = "ADMIN", string password = "ADMIN")
	{
		return RunUI(() =>
		{
			Login(company, user, password);
			Assert.True(Window.LoggedIn, "not logged in: " + string.Join(" | ", Messages));
			Messages.Clear();
			body();
		});
	}

	/// <summary>Runs body on an STA UI thread (no window is made); returns the message box texts.</summary>
	public static List<string> RunUI(Action body)
	{
		Messages = new List<string>();
		Exception failure = null;
		Thread thread = new Thread(() =>
		{
			List<Form> seen = new List<Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate { Modals(seen); };
			timer.Start();
			try { body(); }
			catch (Exception e) { failure = e; }
			timer.Stop();
			if (Window != null && !Window.IsDisposed)
				Window.Dispose();
			Window = null;
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		Assert.True(thread.Join(TimeSpan.FromMinutes(4)), "the UI did not come back");
		Reply = text => "OK";
		Answer = form => false;
		if (failure != null)
			throw new Exception("UI thread failed; messages: " + string.Join(" | ", Messages), failure);
		return Messages;
	}

	private static void Modals(List<Form> seen)
	{
		List<Form> open = new List<Form>();
		foreach (Form form in Application.OpenForms)
			open.Add(form);
		foreach (Form form in open)
		{
			if (!form.Modal || seen.Contains(form) || !form.Visible)
				continue;
			seen.Add(form);
			Form f = form;
			FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			if (text != null)
			{
				string msg = (string)text.GetValue(form);
				Messages.Add(msg);
				string reply = Reply(msg);
				form.BeginInvoke(new MethodInvoker(() => Press(f, reply)));
			}
			else
				form.BeginInvoke(new MethodInvoker(() => { if (!Answer(f)) f.Close(); }));
		}
	}

	private static void Press(Form box, string reply)
	{
		foreach (Control c in All(box))
		{
			Button b = c as Button;
			if (b != null && b.Text.Replace("&", "").Equals(reply, StringComparison.OrdinalIgnoreCase))
			{
				b.PerformClick();
				return;
			}
		}
		box.Close();
	}

	public static IEnumerable<Control> All(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			yield return c;
			foreach (Control d in All(c))
				yield return d;
		}
	}

	/// <summary>
	/// A new MainWindow, logged in through its login page. The permission question after the login
	/// is answered No (go on); the user entry an earlier test left is removed first.
	/// </summary>
	public static void Login(string company, string user, string password)
	{
		new BOLogin().DeleteUser(Dns.GetHostName(), null, DateTime.Now);
		// As Startup does at each start of the program: the connection check of an earlier login is off.
		Globals.GetInstance().checkDBValues = false;
		Window = new MainWindow();
		Window.Show();
		Wait(200);
		// Behind the key check: what a verified key leaves set (the check itself stays in force).
		Globals g = Globals.GetInstance();
		g.OnlyAccessUtility = false;
		g.BasicFlag = g.CompanyFlag = g.DriverReportFlag = g.VehicleReportFlag = true;
		g.ScannerFlag = g.ArchiveFlag = g.InfringementFlag = true;
		Func<string, string> reply = Reply;
		Reply = text => "No";
		Find("txtCompanyCode").Text = company;
		Find("txtUserName").Text = user;
		Find("txtPasswd").Text = password;
		((Button)Find("cmdOK")).PerformClick();
		Wait(500);
		Reply = reply;
	}

	/// <summary>The first control of that name in the open windows, the newest first.</summary>
	public static Control Find(string name)
	{
		List<Form> forms = new List<Form>();
		foreach (Form f in Application.OpenForms) forms.Add(f);
		forms.Reverse();
		foreach (Form f in forms)
		{
			if (f.Name == name) return f;
			Control[] found = f.Controls.Find(name, true);
			if (found.Length > 0) return found[0];
		}
		throw new Exception("no control named " + name + "; messages: " + string.Join(" | ", Messages));
	}

	public static T Find<T>(string name) where T : Control { return (T)Find(name); }

	public static void Set(string name, string text) { Find(name).Text = text; Wait(50); }

	/// <summary>Clicks a button, radio button, check box or any control (through its OnClick).</summary>
	public static void Click(string name)
	{
		Control c = Find(name);
		if (c is Button) ((Button)c).PerformClick();
		else if (c is RadioButton) ((RadioButton)c).Checked = true;
		else if (c is CheckBox) ((CheckBox)c).Checked = !((CheckBox)c).Checked;
		else c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
		Wait(100);
	}

	/// <summary>Raises a non-public event method of a control, e.g. Invoke(grid, "OnDoubleClick", EventArgs.Empty).</summary>
	public static void Invoke(Control c, string method, params object[] args)
	{
		c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(c, args);
		Wait(100);
	}

	public static void Wait(int ms)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (w.ElapsedMilliseconds < ms)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	/// <summary>Opens the page of a menu entry (its KF_MENU_NAME) as a user's click in the menu does.</summary>
	public static void Open(string menu)
	{
		TreeView tree = Find<TreeView>("trvMenuNavigation");
		TreeNode node = FindNode(tree.Nodes, menu);
		Assert.True(node != null, "no menu entry " + menu);
		if (node.Parent != null) node.Parent.Expand();
		// One AfterSelect (ByMouse), as a click gives: setting SelectedNode raises one of its own (Unknown).
		TreeViewEventHandler h = (TreeViewEventHandler)Delegate.CreateDelegate(typeof(TreeViewEventHandler), Window, "TreeViewNodeSelected");
		tree.AfterSelect -= h;
		tree.SelectedNode = node;
		tree.AfterSelect += h;
		typeof(TreeView).GetMethod("OnAfterSelect", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(tree, new object[] { new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
		Wait(300);
	}

	private static TreeNode FindNode(TreeNodeCollection nodes, string tag)
	{
		foreach (TreeNode n in nodes)
		{
			if (Convert.ToString(n.Tag) == tag) return n;
			TreeNode d = FindNode(n.Nodes, tag);
			if (d != null) return d;
		}
		return null;
	}

	/// <summary>The rows a DataGrid shows (its bound list).</summary>
	public static DataView GridRows(DataGrid grid)
	{
		return (DataView)((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).List;
	}

	/// <summary>A query on the admin database or the current company database, with @P0, @P1, … parameters.</summary>
	public static DataTable Query(string sql, bool admin, params object[] values)
	{
		SqlConnection conn = admin ? DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag")
			: DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
		SqlCommand cmd = conn.CreateCommand();
		cmd.CommandText = sql;
		for (int i = 0; i < values.Length; i++)
			cmd.Parameters.Add(new SqlParameter("@P" + i, values[i] ?? DBNull.Value));
		DataTable t = new DataTable();
		new SqlDataAdapter(cmd).Fill(t);
		return t;
	}

	public static object Scalar(string sql, bool admin, params object[] values)
	{
		DataTable t = Query(sql, admin, values);
		return t.Rows.Count == 0 ? null : t.Rows[0][0];
	}
}
