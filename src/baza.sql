-- Baza modułu rozliczeń (PostgreSQL): tabele i dane słownikowe potrzebne do startu.
CREATE TABLE teksty (nr integer PRIMARY KEY, tekst text NOT NULL);
CREATE TABLE uzytkownicy (uzyt_id serial PRIMARY KEY, nazwa text NOT NULL);
CREATE TABLE prawa (uzyt_id integer NOT NULL REFERENCES uzytkownicy, kod varchar(3) NOT NULL, PRIMARY KEY (uzyt_id, kod));
CREATE TABLE filie (filia_id serial PRIMARY KEY, skrot text NOT NULL, nazwa text NOT NULL, rachunek text NOT NULL DEFAULT '',
                    centrala boolean NOT NULL DEFAULT false);
CREATE TABLE parametry (klucz text PRIMARY KEY, wartosc text NOT NULL);
CREATE TABLE waluty (nr_waluty integer PRIMARY KEY, nazwa text NOT NULL);
CREATE TABLE sposoby_platnosci (nr integer PRIMARY KEY, nazwa text NOT NULL, gotowka char(1) NOT NULL DEFAULT 'N',
                                karta_platnicza char(1) NOT NULL DEFAULT 'N', aktualizacja_kasy char(1) NOT NULL DEFAULT 'N',
                                posrednik char(1) NOT NULL DEFAULT 'N');
CREATE TABLE kontrahenci (kontr_id serial PRIMARY KEY, skrot text NOT NULL, nazwa text NOT NULL, nip text NOT NULL DEFAULT '',
                          konto_fk text NOT NULL DEFAULT '', kod text NOT NULL DEFAULT '', miejscowosc text NOT NULL DEFAULT '',
                          ulica_nr text NOT NULL DEFAULT '', numer_konta text NOT NULL DEFAULT '',
                          nr_waluty integer NOT NULL DEFAULT 1 REFERENCES waluty,
                          nr_sposobu_platnosci integer NOT NULL DEFAULT 1 REFERENCES sposoby_platnosci,
                          blokada_sposobu_platnosci char(1) NOT NULL DEFAULT 'N');
-- rodzaj: W wierzytelność, Z zobowiązanie, K płatność kartą, U kaucja, P płatnik pośredni
-- splacona: N niespłacony, C spłacony częściowo, T spłacony
CREATE TABLE rozliczenia (wierz_id serial PRIMARY KEY, rodzaj char(1) NOT NULL, rodzaj_dok varchar(2) NOT NULL,
                          doksp_id integer NOT NULL DEFAULT 0, numer text NOT NULL, nr_fakt_dostawcy text NOT NULL DEFAULT '',
                          numer_przewozowy text NOT NULL DEFAULT '', kontr_id integer NOT NULL REFERENCES kontrahenci,
                          filia_id integer NOT NULL REFERENCES filie, data_wystawienia date NOT NULL, termin_platnosci date NOT NULL,
                          data_splaty date, wartosc numeric(14,2) NOT NULL, wartosc_pln numeric(14,2) NOT NULL,
                          kurs numeric(10,4) NOT NULL DEFAULT 1, netto numeric(14,2) NOT NULL DEFAULT 0, vat numeric(14,2) NOT NULL DEFAULT 0,
                          splacona_kwota numeric(14,2) NOT NULL DEFAULT 0, splacona char(1) NOT NULL DEFAULT 'N',
                          nr_sposobu_platnosci integer NOT NULL DEFAULT 0, uwagi text NOT NULL DEFAULT '',
                          numer_dok_powiazanego text NOT NULL DEFAULT '');
-- status: N zapisana, S skasowana
CREATE TABLE splaty (splata_id serial PRIMARY KEY, wierz_id integer NOT NULL REFERENCES rozliczenia, wartosc numeric(14,2) NOT NULL,
                     data_splaty date NOT NULL, status char(1) NOT NULL DEFAULT 'N', uzyt_id integer NOT NULL REFERENCES uzytkownicy,
                     nr_sposobu_platnosci integer NOT NULL DEFAULT 0, kurs numeric(10,4) NOT NULL DEFAULT 1, import char(1) NOT NULL DEFAULT 'N');
-- status: N otwarta, T rozliczona
CREATE TABLE nadplaty (nadplata_id serial PRIMARY KEY, kontr_id integer NOT NULL REFERENCES kontrahenci,
                       wartosc numeric(14,2) NOT NULL, status char(1) NOT NULL DEFAULT 'N');
-- kasy i dokumenty kasowe (seria KP, KW; KPK, KWK dla rozliczeń płatności kartami)
CREATE TABLE kasy (kasa_id serial PRIMARY KEY, filia_id integer NOT NULL REFERENCES filie, nazwa text NOT NULL,
                   stan numeric(14,2) NOT NULL DEFAULT 0);
CREATE TABLE dokumenty_kasowe (dok_id serial PRIMARY KEY, seria text NOT NULL, numer text NOT NULL, data date NOT NULL DEFAULT current_date,
                               kasa_id integer NOT NULL REFERENCES kasy, filia_id integer NOT NULL REFERENCES filie,
                               kontr_id integer NOT NULL, uzyt_id integer NOT NULL REFERENCES uzytkownicy,
                               wartosc numeric(14,2) NOT NULL DEFAULT 0);
CREATE TABLE dokumenty_kasowe_poz (poz_id serial PRIMARY KEY, dok_id integer NOT NULL REFERENCES dokumenty_kasowe,
                                   doksp_id integer NOT NULL, numer text NOT NULL, kwota numeric(14,2) NOT NULL,
                                   uzyt_id integer NOT NULL, kontr_id integer NOT NULL, filia_id integer NOT NULL, akt_pov boolean NOT NULL);
CREATE TABLE dane_firmy (nazwa text NOT NULL, nip text NOT NULL, ulica text NOT NULL, kod text NOT NULL, miasto text NOT NULL,
                         telefon text NOT NULL, email text NOT NULL, fax text NOT NULL, bank text NOT NULL, numer_konta text NOT NULL);
-- adnotacje, np. stopki wezwań do zapłaty (rodzaj PPW przedprocesowe, POZ przypomnienie)
CREATE TABLE adnotacje (adnotacja_id serial PRIMARY KEY, rodzaj text NOT NULL, tekst text NOT NULL);
-- dokumenty źródłowe rozliczeń (rozliczenia.doksp_id) i ich pozycje
CREATE TABLE dokumenty (dok_id serial PRIMARY KEY, rodzaj varchar(2) NOT NULL, numer text NOT NULL, data date NOT NULL,
                        kontr_id integer NOT NULL REFERENCES kontrahenci, wartosc numeric(14,2) NOT NULL);
CREATE TABLE pozycje_dokumentow (poz_id serial PRIMARY KEY, dok_id integer NOT NULL REFERENCES dokumenty, towar text NOT NULL,
                                 ilosc numeric(12,3) NOT NULL, cena numeric(14,2) NOT NULL, wartosc numeric(14,2) NOT NULL);

INSERT INTO teksty VALUES
 (107, 'Skrót'), (109, 'Zamknij'), (133, 'Użytkownik'), (187, 'Data wystawienia'), (189, 'Netto'), (191, 'Termin płatności'),
 (229, 'Numer'), (231, 'Faktura dostawcy'), (242, 'Wartość'), (359, 'Pokaż pozycje dokumentu'), (360, 'Numer dokumentu'),
 (409, 'Oddział'), (526, 'Zwłoka'), (527, 'Spłacono'), (528, 'Data spłaty'), (529, 'Zaległość'), (530, 'Rozliczenia'),
 (531, 'Rozliczenia wierzytelności, zobowiązań, płatności kartami, kaucji i płatników pośrednich'),
 (532, 'Błąd zapisu spłaty'), (542, 'Niespłacone'), (543, 'Historia'), (544, 'tylko przeterminowane'),
 (545, 'Wartość wierzytelności'), (546, 'Nadpłata'), (547, 'Do spłaty'), (548, 'Wpłacona kwota'), (549, 'Zobowiązania'),
 (690, 'VAT'), (702, 'Błąd zapisu'), (756, 'Wierzytelności'),
 (805, 'Czy oznaczyć wybrane płatności kartami jako spłacone?'), (933, 'Import'),
 (1411, 'Nie można wystawić dokumentu kasowego: {0}'), (1435, 'spłacone częściowe'), (1449, 'Numer przewozowy'),
 (1602, 'Generuj'), (2143, 'Przedprocesowe wezwanie do zapłaty'), (2144, 'Przypomnienie o aktualnym zadłużeniu'),
 (2145, 'Wezwanie do zapłaty'), (2146, 'Wezwanie do zapłaty - podgląd'),
 (2214, 'Brak uprawnień do żadnej z zakładek rozliczeń.'), (2256, 'VAT'), (2257, 'Netto');

INSERT INTO uzytkownicy (nazwa) VALUES ('Administrator');
INSERT INTO prawa SELECT 1, unnest(ARRAY['WIE','ZOB','KAR','KAU','POS','RSK','RSP','RSC','SSD','ROU','ROF','RON',
                                         'FAP','PAP','KFP','KPP','PZP','ZDP']);
INSERT INTO filie (skrot, nazwa, rachunek, centrala) VALUES ('CENTRALA', 'Centrala', '', true);
INSERT INTO kasy (filia_id, nazwa) VALUES (1, 'Kasa główna');
INSERT INTO dane_firmy VALUES ('Firma', '', '', '', '', '', '', '', '', '');
INSERT INTO parametry VALUES ('BlokadaSplatyKartaGotowka', 'N'), ('BlokadaSplatyKwota', '0'),
                             ('AutomatyczneGenerowanieEliksir', 'N'), ('KasaPolcard', 'N');
INSERT INTO waluty VALUES (1, 'PLN');
INSERT INTO sposoby_platnosci VALUES (1, 'Przelew', 'N', 'N', 'N', 'N'), (2, 'Gotówka', 'T', 'N', 'T', 'N'),
                                     (3, 'Karta płatnicza', 'N', 'T', 'N', 'N'), (4, 'Pobranie kurierskie', 'N', 'N', 'N', 'T'),
                                     (5, 'Kompensata', 'N', 'N', 'N', 'N');
