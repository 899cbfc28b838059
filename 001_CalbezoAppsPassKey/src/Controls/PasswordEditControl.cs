/*
 * One password row. It shows its rank, edits the password, and passes move and remove clicks to
 * the container, which owns the ordering.
 */
using Calbezo.Apps.PassKey.Controls;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.Controls;

public partial class PasswordEditControl : UserControl
{
    private readonly PasswordContainerControl _container;

    /// <summary>
    /// Rank is recomputed from the container's list on each read, so it becomes 0 once the row has
    /// been removed from that list.
    /// </summary>
    public int Rank => _container.Passwords.IndexOf(this) + 1;
    
    public string Password
    {
        get => _password_PTB.Text!;
        set => _password_PTB.Text = value;
    }

    public PasswordEditControl(PasswordContainerControl container, string password = "")
    {
        InitializeComponent();
        
        _container = container.CheckNull();

        _password_PTB.Text = password;
        Dock = DockStyle.Top;
        // This is a provisional number, set before the row joins the container. The container's
        // Add then sets the real rank through UpdateRank.
        _rank_L.Text = (_container.Controls.Count + 1).ToString();

        _remove_B.Click += _remove_B_Click;
        _moveUp_B.Click += _moveUp_B_Click;       
        _moveDown_B.Click += _moveDown_B_Click;      
    }

    public void UpdateRank()
    {
        _moveUp_B.Enabled = Rank != 1;
        _moveDown_B.Enabled = Rank != _container.Passwords.Count;
            
        _rank_L.Text = Rank.ToString();
    }

    private void _moveUp_B_Click(object? sender, EventArgs e)
    {
        if(Rank == 1)
        {
            return;
        }
                
        _container.MoveUp(this);
    }

    private void _moveDown_B_Click(object? sender, EventArgs e)
    {
        if(Rank == _container.Passwords.Count)
        {
            return;
        }
                
        _container.MoveDown(this);
    }

    private void _remove_B_Click(object? sender, EventArgs e)
    {
        // Removing is refused while this is the only row, so a click never empties the container.
        if(_container.Passwords.Count > 1)
        {
            _container.Remove(this);
        }
    }
}
