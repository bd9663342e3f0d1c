/*
 * Shared base for the test classes: each test gets a freshly built schema and a session. It also
 * gets helpers that insert rows, reach private fields and handlers by reflection, and answer modal
 * windows. Parallel runs are turned off for the assembly, since all tests share one database, the
 * static creation flag and the configuration keys. Forms opened through OtworzModul are disposed
 * when xUnit disposes the test instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using SelroTro.Rozliczenia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelroTro.Rozliczenia.Tests
{
    /// <summary>
    /// Każdy test dostaje świeżą bazę rozliczenia_test utworzoną skryptem z src/ i sesję ustawioną jak przy starcie programu.
    /// </summary>
    public abstract class TestBazy : IDisposable
    {
        /// <summary>
        /// Connection string prefix; a database name is appended to it.
        /// </summary>
        private const string Serwer = "Host=localhost;Username=rozliczenia;Password=rozliczenia;Database=";
        /// <summary>
        /// Static, so the test database is dropped and created once per process; later tests only
        /// rebuild the schema.
        /// </summary>
        private static bool utworzona;
        /// <summary>
        /// Message box texts caught by ZOdpowiedziami, in the order they appeared.
        /// </summary>
        protected readonly List<string> Komunikaty = new List<string>();
        private readonly List<Form> okna = new List<Form>();

        protected TestBazy()
        {
            if (!utworzona)
            {
                // Connects to the postgres maintenance database, since the database being dropped
                // cannot be the current one.
                using (NpgsqlConnection c = new NpgsqlConnection(Serwer + "postgres"))
                {
                    c.Open();
                    new NpgsqlCommand("DROP DATABASE IF EXISTS rozliczenia_test", c).ExecuteNonQuery();
                    new NpgsqlCommand("CREATE DATABASE rozliczenia_test", c).ExecuteNonQuery();
                }
                utworzona = true;
            }
            // Points the program at the test database and resets the partly-paid setting that one
            // test changes.
            CLConfig.ZapiszKlucz("PolaczenieBazy", Serwer + "rozliczenia_test");
            CLConfig.ZapiszKlucz("SplaconeCzesciowe", "N");
            // Dropping the public schema with CASCADE removes every table and row left by the
            // previous test before baza.sql from the output folder rebuilds it.
            CLBaza.Wykonaj("DROP SCHEMA public CASCADE; CREATE SCHEMA public;" +
                           File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "baza.sql")));
            Program.UstawSesje();
        }

        public void Dispose()
        {
            foreach (Form f in okna) f.Dispose();
        }

        protected static int Sql(string sql, params object[] parametry)
        {
            // Converts the query's scalar result to int; used with RETURNING to get new ids.
            return Convert.ToInt32(CLBaza.Skalar(sql, parametry));
        }

        protected static int Kontrahent(string skrot, string konto = "")
        {
            // The full name is the short name plus " sp. z o.o.", which tests compare against.
            return Sql("INSERT INTO kontrahenci (skrot, nazwa, nip, numer_konta) VALUES (@p0, @p0 || ' sp. z o.o.', '1234563218', @p1) RETURNING kontr_id", skrot, konto);
        }

        /// <summary>
        /// Dokument do rozliczenia; termin płatności to dzisiaj przesunięte o dniTerminu.
        /// </summary>
        protected static int Dokument(int kontr_id, string numer, decimal wartosc, int dniTerminu = 14, char rodzaj = 'W', string rodzajDok = "F", int sposob = 1, int filia = 1)
        {
            // The issue date is always 14 days before the due date. Net is the value divided by
            // 1.23, rounded to 2 places, and VAT is the rest, so the two sum exactly to the value:
            // 36.90 gives 30.00 and 6.90, and 10 gives 8.13 and 1.87.
            return Sql("INSERT INTO rozliczenia (rodzaj, rodzaj_dok, numer, nr_fakt_dostawcy, kontr_id, filia_id, data_wystawienia, termin_platnosci, " +
                       "wartosc, wartosc_pln, netto, vat, nr_sposobu_platnosci) VALUES (@p0, @p1, @p2, 'D-' || @p2, @p3, @p8, current_date - 14 + @p4, " +
                       "current_date + @p4, @p5, @p5, round(@p5 / 1.23, 2), @p5 - round(@p5 / 1.23, 2), @p6) RETURNING wierz_id",
                       rodzaj, rodzajDok, numer, kontr_id, dniTerminu, wartosc, sposob, 0, filia);
        }

        protected FmRozliczenia OtworzModul()
        {
            FmRozliczenia f = new FmRozliczenia(null);
            okna.Add(f);
            // DoEvents after Show lets the load handlers run before the test reads any controls.
            f.Show();
            Application.DoEvents();
            return f;
        }

        protected static ContainerListView Lista(FmRozliczenia f) { return Pole<ContainerListView>(f, "clvRozliczenia"); }

        protected static T Pole<T>(object obiekt, string nazwa)
        {
            // GetField does not return private fields declared in base classes, so each type up
            // the chain is searched; an unknown name throws ArgumentException.
            for (Type t = obiekt.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo pole = t.GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (pole != null) return (T)pole.GetValue(obiekt);
            }
            throw new ArgumentException(nazwa);
        }

        protected static object Wywolaj(object obiekt, string metoda, params object[] argumenty)
        {
            // Takes the first method with the given name and argument count, so overloads that
            // differ only in parameter types cannot be told apart.
            MethodInfo m = obiekt.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                                 .First(x => x.Name == metoda && x.GetParameters().Length == argumenty.Length);
            try
            {
                return m.Invoke(obiekt, argumenty);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception, so tests assert on it rather than on the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Klik użytkownika w przycisk (handler Click wywołany tak, jak robi to okno).
        /// </summary>
        protected static void Kliknij(object okno, string handler)
        {
            // Passes a null sender, so handlers called this way must not rely on it.
            Wywolaj(okno, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Odpowiada na kolejne okna modalne (MessageBox też jest tu oknem) w trakcie akcji; tekst komunikatu trafia do Komunikaty.
        /// Okno, nad którym otwarto i zamknięto kolejne, dostaje następną odpowiedź, gdy skończy się poprzednia.
        /// </summary>
        protected void ZOdpowiedziami(Action akcja, params Action<Form>[] odpowiedzi)
        {
            Queue<Action<Form>> kolejka = new Queue<Action<Form>>(odpowiedzi);
            HashSet<Form> obsluzone = new HashSet<Form>(), zajete = new HashSet<Form>();
            // The Windows Forms timer ticks on the UI thread and keeps ticking while akcja waits
            // inside a modal dialog's message loop, which is how answers reach windows opened
            // during the call.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Picks the newest visible modal window that was not just answered and is not busy
                // running an answer.
                Form okno = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !obsluzone.Contains(f) && !zajete.Contains(f));
                if (okno == null || kolejka.Count == 0) return;
                // Only the window just answered stays in obsluzone, so it cannot get two answers
                // in a row until another window has been handled.
                obsluzone.Clear();
                obsluzone.Add(okno);
                // Only forms that have a private msgbox_text field add a text to Komunikaty.
                FieldInfo tekst = okno.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (tekst != null) Komunikaty.Add((string)tekst.GetValue(okno));
                Action<Form> odpowiedz = kolejka.Dequeue();
                zajete.Add(okno);
                // BeginInvoke runs the answer after the tick returns. zajete holds the window
                // while its answer runs, so a window opened from inside that answer is picked next
                // instead of it.
                okno.BeginInvoke((Action)(() => { try { odpowiedz(okno); } finally { zajete.Remove(okno); } }));
            };
            timer.Start();
            try
            {
                akcja();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            // Every scripted answer must have been used, so a window that never opened fails the
            // test.
            Assert.Empty(kolejka);
        }

        protected static Action<Form> Odpowiedz(DialogResult wynik)
        {
            // Setting DialogResult on a modal form closes it with that result.
            return f => f.DialogResult = wynik;
        }

        protected void WybierzKontrahenta(Form f, string skrot)
        {
            // F3 opens the contractor search, which is answered by typing the short name and
            // confirming.
            ZOdpowiedziami(() => Wywolaj(f, "FmRozliczenia_KeyDown", null, new KeyEventArgs(Keys.F3)), okno =>
            {
                Kontrolka<TextBox>(okno, "edSzukaj").Text = skrot;
                okno.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>
        /// Wybór sposobu płatności w FmFormaSplaty.
        /// </summary>
        protected static Action<Form> Sposob(int nr)
        {
            return okno =>
            {
                // Selects the method by its value, then confirms with btWybierz.
                Kontrolka<ComboBox>(okno, "cbSposobPlatnosciFA").SelectedValue = nr;
                Kontrolka<Button>(okno, "btWybierz").PerformClick();
            };
        }

        protected static T Kontrolka<T>(Form okno, string nazwa) where T : Control
        {
            // Searches nested controls and takes the first match; no match throws from First.
            return (T)okno.Controls.Find(nazwa, true).First();
        }
    }
}
