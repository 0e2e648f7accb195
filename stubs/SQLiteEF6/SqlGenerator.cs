// Stand-in for SQL Server's EF6 provider: writes SQLite SQL for the command trees that ClassHub's queries produce.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;
using System.Linq;

namespace SQLiteEF6
{
    public class SqlGenerator
    {
        static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, "=" }, { DbExpressionKind.NotEquals, "<>" },
            { DbExpressionKind.LessThan, "<" }, { DbExpressionKind.LessThanOrEquals, "<=" },
            { DbExpressionKind.GreaterThan, ">" }, { DbExpressionKind.GreaterThanOrEquals, ">=" },
            { DbExpressionKind.And, "AND" }, { DbExpressionKind.Or, "OR" }
        };

        readonly SQLiteCommand command;
        bool modification;

        public SqlGenerator(SQLiteCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            DbQueryCommandTree query = tree as DbQueryCommandTree;
            if (query != null)
            {
                foreach (KeyValuePair<string, TypeUsage> p in query.Parameters)
                {
                    command.Parameters.Add(new SQLiteParameter(p.Key));
                }
                return Sql(query.Query);
            }
            modification = true;
            DbInsertCommandTree insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                List<DbSetClause> set = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + Table(insert.Target) + " (" + string.Join(", ", set.Select(c => Sql(c.Property)))
                    + ") VALUES (" + string.Join(", ", set.Select(c => Sql(c.Value))) + ")" + Returning(insert.Returning);
            }
            DbUpdateCommandTree update = tree as DbUpdateCommandTree;
            if (update != null && update.SetClauses.Count > 0)
            {
                return "UPDATE " + Table(update.Target) + " SET "
                    + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value)))
                    + " WHERE " + Sql(update.Predicate) + Returning(update.Returning);
            }
            DbDeleteCommandTree delete = tree as DbDeleteCommandTree;
            if (delete != null)
            {
                return "DELETE FROM " + Table(delete.Target) + " WHERE " + Sql(delete.Predicate);
            }
            // Update trees with no set clauses also reach this throw, while the SQL Server
            // provider still writes a statement for them.
            throw new NotSupportedException("SQLite stand-in: " + tree.CommandTreeKind + " command");
        }

        string Sql(DbExpression e)
        {
            string op;
            if (Operators.TryGetValue(e.ExpressionKind, out op))
            {
                DbBinaryExpression b = (DbBinaryExpression)e;
                return "(" + Sql(b.Left) + " " + op + " " + Sql(b.Right) + ")";
            }
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Not:
                    return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.Constant:
                    // Each constant becomes a parameter named c plus the current parameter count,
                    // so c0, c1 and so on, whereas the SQL Server provider writes query constants
                    // into the text as literals.
                    string name = "c" + command.Parameters.Count;
                    command.Parameters.Add(new SQLiteParameter(name, ((DbConstantExpression)e).Value));
                    return "@" + name;
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                    DbPropertyExpression p = (DbPropertyExpression)e;
                    string column = Quote(p.Property.Name);
                    return modification ? column : Quote(((DbVariableReferenceExpression)p.Instance).VariableName) + "." + column;
                case DbExpressionKind.Function:
                    DbFunctionExpression f = (DbFunctionExpression)e;
                    if (f.Function.NamespaceName == "Edm" && f.Function.Name == "IndexOf")
                    {
                        return "instr(" + Sql(f.Arguments[1]) + ", " + Sql(f.Arguments[0]) + ")";
                    }
                    // Edm.IndexOf is the only function translated and every other one throws,
                    // whereas the SQL Server provider maps most canonical functions, such as
                    // Length and ToUpper.
                    throw new NotSupportedException("SQLite stand-in: function " + f.Function.FullName);
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Table(((DbScanExpression)e).Target);
                case DbExpressionKind.Filter:
                    DbFilterExpression filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbExpressionKind.Project:
                    DbProjectExpression project = (DbProjectExpression)e;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Limit:
                    DbLimitExpression limit = (DbLimitExpression)e;
                    return "SELECT * FROM (" + Sql(limit.Argument) + ") LIMIT " + Sql(limit.Limit);
            }
            // Kinds such as Sort, Join and GroupBy throw here, while the SQL Server provider
            // translates them.
            throw new NotSupportedException("SQLite stand-in: " + e.ExpressionKind + " expression");
        }

        string Columns(DbExpression row)
        {
            DbNewInstanceExpression columns = (DbNewInstanceExpression)row;
            RowType type = (RowType)columns.ResultType.EdmType;
            return string.Join(", ", columns.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(type.Properties[i].Name)));
        }

        string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns(returning);
        }

        string From(DbExpressionBinding input)
        {
            DbScanExpression scan = input.Expression as DbScanExpression;
            return (scan != null ? Table(scan.Target) : "(" + Sql(input.Expression) + ")") + " AS " + Quote(input.VariableName);
        }

        static string Table(DbExpressionBinding target)
        {
            return Table(((DbScanExpression)target.Expression).Target);
        }

        static string Table(EntitySetBase set)
        {
            return Quote(set.Table ?? set.Name);
        }

        static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
