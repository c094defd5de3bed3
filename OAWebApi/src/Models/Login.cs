using System;

namespace OAWebAPI.Models
{
    /// <summary>
    /// Log-in request: the user of the accounting database; each database value left null keeps
    /// the one from OAWebAPI.config, except the database credentials when a server or connection
    /// string is given.
    /// </summary>
    public class Login
    {
        public Login()
        {
            User = "";
            Password = "";
        }

        public string User { get; set; }
        public string Password { get; set; }
        public string? Language { get; set; }
        public bool? DatabaseIsLocal { get; set; }
        public string? LocalDatabasePath { get; set; }
        public string? SQLServer { get; set; }
        public string? SQLServerConnectionString { get; set; }
        public bool? UseWindowsAuthentication { get; set; }
        public string? DatabaseUserName { get; set; }
        public string? DatabaseUserPassword { get; set; }
        public string? DatabaseName { get; set; }
    }

    /// <summary>
    /// What the encrypted token carries: the log-in and the database it opened.
    /// </summary>
    public class TokenData
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string Language { get; set; }
        public DateTime SessionStartDateTime { get; set; }
        public bool DatabaseIsLocal { get; set; }
        public string LocalDatabasePath { get; set; }
        public string SQLServer { get; set; }
        public string SQLServerConnectionString { get; set; }
        public bool UseWindowsAuthentication { get; set; }
        public string DatabaseUserName { get; set; }
        public string DatabaseUserPassword { get; set; }
        public string DatabaseName { get; set; }
    }

    public class TokenString
    {
        public string Token { get; set; }
    }
}
