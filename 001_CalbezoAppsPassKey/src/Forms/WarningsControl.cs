/*
 * Lists two kinds of warnings across all of a user's services: sets of accounts that share a
 * password, and accounts whose password is older than the user's timeout in months. SetUser
 * rebuilds both views and the arrays behind them. A right click on an entry uses those arrays to
 * select the matching service and account in the parent control. Items are added to each view in
 * the same order as their array, so an item's position indexes that array. The containing window
 * is hidden, not closed, when there is nothing to show.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.Forms;

public partial class WarningsControl : UserControl, IYWindow
{
    public Icon Icon => Properties.Resources.Icon;

    /// <summary>
    /// The window is found lazily from the control's containing window, and found again if the
    /// cached one has been disposed.
    /// </summary>
    public YWindow Window
    {
        get
        {
            if(_window is null || _window.IsDisposed)
            {
                _window = YWindow.FromControl(this);
            }

            return _window;
        }
        set
        {
            if(_window == value)
            {
                return;
            }

            _window = value;
        }
    }
    private YWindow? _window = null;
    
    public IGrouping<string, Account>[]? DuplicatedPasswords = null;
    public Account[]? ExpiredPasswords = null;
    
    private readonly UserServicesControl _parent;
    
    private User? _selectedUser = null;

    public WarningsControl(UserServicesControl parent)
    {
        InitializeComponent();
        
        Text = MainControl.AppTitle;
        _parent = parent.CheckNull();
        
        // Mono raises a list box's MouseClick for the left button only, so the right click is
        // taken on MouseUp.
        _expiredPasswords_LB.MouseUp += _expiredPasswords_LB_MouseUp;
        _duplicatedPasswords_TV.NodeMouseClick += _duplicatedPasswords_TV_NodeMouseClick;
        
        // The closing hook waits for the handle because the containing form is reached through
        // Window.
        base.HandleCreated += _handleCreated;
    }
    
     private void _handleCreated(object? sender, EventArgs e)
    {
        Window.FormClosing += _containingForm_FormClosing;
    }

     private void _expiredPasswords_LB_MouseUp(object? sender, MouseEventArgs e)
     {
         // A right click first selects the item under the pointer.
         if (e.Button == MouseButtons.Right)
             _expiredPasswords_LB.SelectedIndex = _expiredPasswords_LB.IndexFromPoint(e.Location);
         // The selected index is used as a position in ExpiredPasswords, because SetUser adds list
         // items in that array's order. A right click off any item gives -1 and is ignored.
         if (ExpiredPasswords is null || e.Button != MouseButtons.Right || _expiredPasswords_LB.SelectedIndex < 0)
         {
             return;
         }

         _gotoAccount(ExpiredPasswords[_expiredPasswords_LB.SelectedIndex]);
     }
     
     private void _duplicatedPasswords_TV_NodeMouseClick(object? sender, TreeNodeMouseClickEventArgs e)
     {
         // Group nodes carry the "identical passwords" text and are skipped. For an account node,
         // the parent's index picks the group and the node's own index picks the account within
         // it.
         if (DuplicatedPasswords is null || e.Button != MouseButtons.Right || e.Node.Text.Contains("identical passwords"))
         {
             return;
         }

         _gotoAccount(DuplicatedPasswords[e.Node.Parent.Index].ToArray()[e.Node.Index]);
     }

     private void _gotoAccount(Account account)
     {
         if (_selectedUser is null)
         {
             throw new YNullReferenceException(nameof(_selectedUser));
         }
         
         account.CheckNull();
         
         // This takes the first service whose accounts contain this account; First throws if no
         // service does.
         Service service = _selectedUser.Services.Where(x => x.Accounts.Contains(account)).First();
         
         _parent.SetService(service);
         _parent.SetAccount(account);
         _parent.Focus();
     }

    public void SetUser(User? user)
    {
        _selectedUser = user;
        
        _duplicatedPasswords_TV.Nodes.Clear();
        _expiredPasswords_LB.Items.Clear();

        if (_selectedUser is null)
        {
            Window.Hide();
            
            DuplicatedPasswords = null;
            ExpiredPasswords = null;
            
            return;
        }
        
        // Flattens every account of every service, groups the accounts by password, and keeps
        // groups with at least two members. For example, three accounts sharing one password form
        // one group of 3.
        DuplicatedPasswords = (from y in (from x in _selectedUser.Services select from y in x.Accounts select y)
            from z in y group z by z.Password into grp where grp.Count() > 1 select grp).ToArray();
        _duplicatedPasswords_GB.Visible = DuplicatedPasswords.Any();

        foreach (IGrouping<string, Account> duplicate in DuplicatedPasswords)
        {
            TreeNode duplicateNode = new($"{duplicate.Count()} identical passwords");

            foreach (Account account in duplicate)
            {
                Service service = _selectedUser.Services.Where(x => x.Accounts.Contains(account)).First();

                duplicateNode.Nodes.Add(new TreeNode($"{service.ServiceName} : {account}"));
            }

            _duplicatedPasswords_TV.Nodes.Add(duplicateNode);
        }
        
        // A PasswordsTimeout of 0 turns the check off, and accounts with a LastUpdateTick of 0 are
        // never reported. With a timeout of 6, an account counts as expired once six months have
        // passed since its last update, compared with the local clock.
        ExpiredPasswords = (from y in (from x in _selectedUser.Services select from y in x.Accounts select y)
            from z in y where _selectedUser.PasswordsTimeout != 0 && z.LastUpdateTick != 0 && z.LastUpdate.AddMonths(_selectedUser.PasswordsTimeout) <= DateTime.Now select z).ToArray();
        _expiredPasswords_GB.Visible = ExpiredPasswords.Any();

        foreach (Account account in ExpiredPasswords)
        {
            Service service = _selectedUser.Services.Where(x => x.Accounts.Contains(account)).First();

            _expiredPasswords_LB.Items.Add($"[Last update : {account.LastUpdate:yyyy/MM}] {service.ServiceName} : {account}");
        }
        
        // The count adds duplicate sets to expired accounts. For example, two sets and three
        // expired accounts give 5 warnings.
        Text = $"{MainControl.AppTitle} - {DuplicatedPasswords.Length + ExpiredPasswords.Length} warnings";

        if (DuplicatedPasswords.Any() && ExpiredPasswords.Any())
        {
            Text += $" ({DuplicatedPasswords.Length} sets duplicated passwords and {ExpiredPasswords.Length} expired passwords)";
        }

        if (!DuplicatedPasswords.Any() && !ExpiredPasswords.Any())
        {
            Window.Hide();
        }
    }
    
    private void _containingForm_FormClosing(object? sender, FormClosingEventArgs e)
    {
        // Closing by the user is cancelled and the form only hidden, so it is not disposed and
        // later SetUser calls keep using it. Any other close goes through.
        if (e.CloseReason != CloseReason.UserClosing)
            return;
        e.Cancel = true;
        Window.Hide();
    }
}
