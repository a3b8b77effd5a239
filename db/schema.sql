-- Tables the code's SQL uses, in their plainest form, for the local MariaDB that stands in for SQL Server.
-- Each part adds the tables its jobs need; the script can be loaded again (DROP/CREATE).
SET NAMES utf8mb4;
