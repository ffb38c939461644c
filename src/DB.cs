/*
 * Holds one OLE DB connection to the database file at path; it is opened in the constructor and
 * shared by every call until close. Each method builds a new command on that connection: a reader
 * for queries, a DataTable for grids, an affected-row count for other statements, and an int for
 * scalar queries. Errors in opening, in filling and in the last two are shown in a message box
 * instead of being thrown.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

public class DB
{
    public OleDbConnection database;
    public DB(string path)
    {
         string cmdConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path;
         try
         {
             database = new OleDbConnection(cmdConn);
             database.Open();
         }
         catch (Exception e)
         {
             MessageBox.Show(e.ToString());
         }
    }

    public void close()
    {
        database.Close();
    }

    //only work for read data & ouput in shell
    public OleDbDataReader execute_reader(string str, params object[] values)
    {
        OleDbCommand cmd = new OleDbCommand();
        cmd.CommandText = str;
        cmd.Connection = database;
        // The values go in as parameters: '?' in str, in the order given.
        foreach (object value in values) cmd.Parameters.AddWithValue("?", value);

        // Exceptions here reach the caller, and the reader is returned open; it stays open until
        // it is closed.
        OleDbDataReader reader = cmd.ExecuteReader();

        return reader;
    }
    public DataTable get_grid_src(string str)
    {
        OleDbCommand cmd = new OleDbCommand();
        DataTable dt_ouput = new DataTable();
        cmd.CommandText = str;
        cmd.Connection = database;
      
        OleDbDataAdapter da = new OleDbDataAdapter(cmd);

        try
        {
            da.Fill(dt_ouput);
        }
        catch (Exception e)
        {
            MessageBox.Show(e.ToString());
        }
        return dt_ouput;
    }

    public int execute_cmd(string str, params object[] values)
    {
        OleDbCommand cmd = new OleDbCommand();
        // This is returned when the command throws, in place of the row count.
        int ret_val = 65535;
        cmd.CommandText = str;
        cmd.Connection = database;
        foreach (object value in values) cmd.Parameters.AddWithValue("?", value);
        try
        {
            ret_val = cmd.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            MessageBox.Show(e.ToString());
        }
        cmd.Dispose();
        return ret_val;
    }

    public int execute_saclar(string str)
    {
        OleDbCommand cmd = new OleDbCommand();
        int ret_val = 65535;
        cmd.CommandText = str;
        cmd.Connection = database;
        try
        {
            // A null or non-int first cell makes the cast throw, which leaves 65535.
            ret_val = (int)cmd.ExecuteScalar();
        }
        catch (Exception e)
        {
            MessageBox.Show(e.ToString());
        }
        cmd.Dispose();
        return ret_val;
    }
}
