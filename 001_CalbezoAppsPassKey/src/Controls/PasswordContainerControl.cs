/*
 * Keeps an ordered list of password rows and mirrors that order in its child controls. Each row
 * asks this container to add, move or remove it. After every change, all rows recompute their rank
 * and arrow buttons from the list.
 */
using System.Collections.Generic;
using Calbezo.Apps.PassKey.Controls;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.Controls;

public partial class PasswordContainerControl : UserControl
{
    /// <summary>
    /// List order is the displayed order, and a row's rank is its position here plus one.
    /// </summary>
    public List<PasswordEditControl> Passwords { get; private set;}

    public PasswordContainerControl()
    {
        InitializeComponent();
        
        Passwords = new List<PasswordEditControl>();
    }
    
    public void Add(string password = "")
    {
        PasswordEditControl passwordEdit = new(this, password);
        
        Passwords.Add(passwordEdit);
        Controls.Add(passwordEdit);
        // Each new row goes to child index 0, so the children run in reverse: list position i sits
        // at child index Count - i - 1. MoveUp and MoveDown rely on this mapping.
        Controls.SetChildIndex(passwordEdit, 0);
        
        Passwords.ForEach(x => x.UpdateRank());
    }
    
    public void AddRange(IEnumerable<string> passwords)
    {
        passwords.CheckNull();

        foreach (string password in passwords)
        {
            Add(password);
        }
    }
    
    public void MoveUp(PasswordEditControl password)
    {
        password.CheckNull();
        
        if(password.Rank == 1)
        {
            return;
        }
        
        // The row moves to list position Rank - 2. For example, with 3 rows, moving rank 3 up
        // gives index 1 and child index 3 - 1 - 1 = 1.
        int index = password.Rank - 2;
        
        Controls.SetChildIndex(password, Passwords.Count - index - 1);
        
        Passwords.Remove(password);
        Passwords.Insert(index, password);
        
        Passwords.ForEach(x => x.UpdateRank());
    }
    
    public void MoveDown(PasswordEditControl password)
    {
        password.CheckNull();
        
        if(password.Rank == Passwords.Count)
        {
            return;
        }
        
        // The row moves to list position Rank, one below its current position Rank - 1.
        int index = password.Rank;
        
        Controls.SetChildIndex(password, Passwords.Count - index - 1);
        
        Passwords.Remove(password);
        Passwords.Insert(index, password);
        
        Passwords.ForEach(x => x.UpdateRank());
    }
    
    public void Remove(PasswordEditControl password)
    {
        password.CheckNull();
        
        Controls.Remove(password);
        Passwords.Remove(password);
        
        Passwords.ForEach(x => x.UpdateRank());
    }
}
