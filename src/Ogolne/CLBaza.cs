/*
 * Runs SQL against PostgreSQL through Npgsql, opening a new connection from
 * CLConfig.PolaczenieBazy for every call and closing it before returning. Zapytanie loads all rows
 * into a DataTable, Skalar returns the first column of the first row, and Wykonaj returns the
 * affected row count. All three bind their arguments through Polecenie.
 */
using System;
using System.Data;
using Npgsql;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Dostęp do bazy PostgreSQL; wartości przekazywane są jako parametry @p0, @p1, ...
    /// </summary>
    public static class CLBaza
    {
        private static NpgsqlCommand Polecenie(NpgsqlConnection polaczenie, string sql, object[] parametry)
        {
            NpgsqlCommand polecenie = new NpgsqlCommand(sql, polaczenie);
            for (int i = 0; i < parametry.Length; i++)
            {
                // A char value is sent as a one-letter string, so codes such as 'S' or 'T' bind as
                // text.
                object wartosc = parametry[i] is char ? parametry[i].ToString() : parametry[i];
                // Arguments bind by position: the i-th argument becomes @pi, and null becomes SQL
                // NULL.
                polecenie.Parameters.AddWithValue("p" + i, wartosc ?? DBNull.Value);
            }
            return polecenie;
        }

        public static DataTable Zapytanie(string sql, params object[] parametry)
        {
            using (NpgsqlConnection polaczenie = new NpgsqlConnection(CLConfig.PolaczenieBazy))
            {
                polaczenie.Open();
                DataTable tabela = new DataTable();
                using (NpgsqlDataReader czytnik = Polecenie(polaczenie, sql, parametry).ExecuteReader())
                {
                    // Load reads the whole result before the connection is disposed, so the
                    // returned table stays usable afterwards.
                    tabela.Load(czytnik);
                }
                return tabela;
            }
        }

        public static object Skalar(string sql, params object[] parametry)
        {
            using (NpgsqlConnection polaczenie = new NpgsqlConnection(CLConfig.PolaczenieBazy))
            {
                polaczenie.Open();
                return Polecenie(polaczenie, sql, parametry).ExecuteScalar();
            }
        }

        public static int Wykonaj(string sql, params object[] parametry)
        {
            using (NpgsqlConnection polaczenie = new NpgsqlConnection(CLConfig.PolaczenieBazy))
            {
                polaczenie.Open();
                return Polecenie(polaczenie, sql, parametry).ExecuteNonQuery();
            }
        }
    }
}
