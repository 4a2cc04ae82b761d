/*
 * Manages log files that share one base path, mk, and differ only by extension such as .log, .dat
 * or .err. c(directory) picks an unused base name from a timestamp plus the suffix mj and creates
 * the empty .log file; later writes append bytes to mk plus the given extension. The static a
 * prepares a directory path ending in a separator, and c() with no argument clears mk, which turns
 * every later write into a no-op.
 */
using System;
namespace nsoftware.core {
    class ipe67cd {
        /// <summary>
        /// mj is appended to the timestamp when a name is chosen; it is empty unless given to the
        /// constructor.
        /// </summary>
        public nsoftware.core.j2cs.ipe67d mj = nsoftware.core.j2cs.ipe67d.a("");
        /// <summary>
        /// mk is the base path without an extension; while it is empty, no log is open and writes
        /// are skipped.
        /// </summary>
        public nsoftware.core.j2cs.ipe67d mk = nsoftware.core.j2cs.ipe67d.a("");
        public ipe67cd() {
        }
        public ipe67cd(nsoftware.core.j2cs.ipe67d suffix) {
            mj = suffix;
        }
        public void c() {
            mk = nsoftware.core.j2cs.ipe67d.a("");
        }
        public bool e() {
            bool active = !mk.c("");
            return active;
        }
        public nsoftware.core.j2cs.ipe67d d() {
            nsoftware.core.j2cs.ipe67d path = mk;
            return path;
        }
        /// <summary>
        /// Text is converted with f() only when a log is open, so nothing is converted while
        /// logging is off.
        /// </summary>
        public void a(nsoftware.core.j2cs.ipe67d extension, nsoftware.core.j2cs.ipe67d text) {
            if (!mk.c("")) {
                this.a(extension, text.f());
            }
        }
        /// <summary>
        /// Null or empty data is ignored. Each call opens the file in append mode, writes and
        /// closes it, so repeated calls for one extension build up in order. Any failure, including
        /// a missing directory, becomes 701.
        /// </summary>
        protected internal void a(nsoftware.core.j2cs.ipe67d extension, byte[] data) {
            if (data == null || data.Length == 0 || mk.c("")) {
                return;
            }
            try {
                System.IO.FileStream stream = new System.IO.FileStream(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(mk, extension)), System.IO.FileMode.Append, System.IO.FileAccess.Write);
                stream.Write(data, 0, data.Length);
                stream.Close();
            } catch (System.Exception ex) {
                throw new ipe67ap(701, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to write log file "), mk), nsoftware.core.j2cs.ipe67d.a(": ")), ipe67y.a(ex)));
            }
        }
        /// <summary>
        /// Builds seven dash-separated fields from local time: a four-digit year, then two-digit
        /// month, day, hour, minute and second, then milliseconds padded to four digits, so 7 ms
        /// becomes 0007.
        /// </summary>
        protected internal static nsoftware.core.j2cs.ipe67d b() {
            nsoftware.core.j2cs.ipe67d stamp = nsoftware.core.j2cs.ipe67d.a("");
            System.DateTime now = System.DateTime.Now;
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D4}", now.Year) + "-"));
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D2}", now.Month) + "-"));
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D2}", now.Day) + "-"));
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D2}", now.Hour) + "-"));
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D2}", now.Minute) + "-"));
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D2}", now.Second) + "-"));
            stamp = nsoftware.core.j2cs.ipe67d.a(stamp, nsoftware.core.j2cs.ipe67d.a(string.Format("{0:D4}", now.Millisecond)));
            return stamp;
        }
        /// <summary>
        /// The directory is joined straight to the name, so it must already end with a separator,
        /// as a() ensures. The static logLock makes the check and the creation one step for every
        /// instance in this process, so two callers with the same timestamp get different names.
        /// </summary>
        protected internal void c(nsoftware.core.j2cs.ipe67d directory) {
            nsoftware.core.j2cs.ipe67d name = b();
            name = nsoftware.core.j2cs.ipe67d.a(name, mj);
            lock (logLock) {
                nsoftware.core.j2cs.ipe67d baseName = nsoftware.core.j2cs.ipe67d.a(directory, name);
                // The plain name is used when ipe67x.f() is false for all three of its .dat, .log
                // and .err paths.
                if (!new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(baseName, nsoftware.core.j2cs.ipe67d.a(".dat")))).f() && !new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(baseName, nsoftware.core.j2cs.ipe67d.a(".log")))).f() && !new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(baseName, nsoftware.core.j2cs.ipe67d.a(".err")))).f()) {
                    mk = baseName;
                    this.CreateLogFile();
                    return;
                }
                string prefix = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(baseName, nsoftware.core.j2cs.ipe67d.a("-")));
                // Otherwise the suffixes -2 through -2000 are tried in order, and the first with
                // none of the three files wins; if all 1999 are taken, 701 is thrown.
                for (int index = 2; index < 2001; index++) {
                    if (!new nsoftware.core.j2cs.ipe67x(prefix + index + ".dat").f() && !new nsoftware.core.j2cs.ipe67x(prefix + index + ".log").f() && !new nsoftware.core.j2cs.ipe67x(prefix + index + ".err").f()) {
                        mk = nsoftware.core.j2cs.ipe67d.a(prefix + index);
                        this.CreateLogFile();
                        return;
                    }
                }
                throw new ipe67ap(701, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to write log file in directory "), directory));
            }
        }
        /// <summary>
        /// Only the .log file is created here. An IOException becomes 701, while other exceptions
        /// pass through unchanged.
        /// </summary>
        private void CreateLogFile() {
            try {
                this.CreateEmptyFile(nsoftware.core.j2cs.ipe67d.a(mk, nsoftware.core.j2cs.ipe67d.a(".log")));
            } catch (System.IO.IOException) {
                throw new ipe67ap(701, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to create log file \""), mk), nsoftware.core.j2cs.ipe67d.a("\".")));
            }
        }
        private void CreateEmptyFile(nsoftware.core.j2cs.ipe67d path) {
            System.IO.File.Create(nsoftware.core.j2cs.ipe67d.a(path)).Close();
        }
        /// <summary>
        /// Returns empty for an empty path. Otherwise it takes ipe67x(path).g(), appends ipe67x.a()
        /// if the result does not already end with it, calls i() when f() is false, and wraps any
        /// failure as 701.
        /// </summary>
        public static nsoftware.core.j2cs.ipe67d a(nsoftware.core.j2cs.ipe67d path) {
            nsoftware.core.j2cs.ipe67d directory, result;
            if (path.c("")) {
                result = nsoftware.core.j2cs.ipe67d.a("");
            } else {
                directory = nsoftware.core.j2cs.ipe67d.a("");
                try {
                    directory = new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(path)).g();
                    if (!directory.b("" + nsoftware.core.j2cs.ipe67x.a())) {
                        directory = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(directory) + nsoftware.core.j2cs.ipe67x.a());
                    }
                    if (!new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(directory)).f()) {
                        new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(directory)).i();
                    }
                    result = directory;
                } catch (System.Exception ex) {
                    throw new ipe67ap(701, ipe67y.a(ex));
                }
            }
            return result;
        }
        private static object logLock = new object();
    }
}
